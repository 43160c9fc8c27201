/*
 * Declares asynchronous lookups of merchant terminals, one by terminal id and one by query
 * request, with routes under "MerchantTerminal".
 */
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Merchants;

public interface IMerchantTerminalService
{
    /// <summary>
    /// Takes a nullable Guid directly instead of a request object.
    /// </summary>
    Task<HttpResult<MerchantTerminal>> Get( Guid? terminalPId );
    Task<HttpResult<List<MerchantTerminal>>> Query( QueryMerchantTerminalsRequest request );
    
    public static class Endpoints
    {
        private const string CONTROLLER = "MerchantTerminal";
        public const string GET = CONTROLLER + "/Get";
        public const string QUERY = CONTROLLER + "/Query";
    }
}
