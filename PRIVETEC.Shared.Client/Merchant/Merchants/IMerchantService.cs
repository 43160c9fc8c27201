/*
 * Declares a single asynchronous merchant query returning a list of MerchantDto in an HttpResult,
 * with its route "Merchant/Query".
 */
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Merchants;

public interface IMerchantService
{
    Task<HttpResult<List<MerchantDto>>> Query( QueryMerchantsRequest request );
    
    public static class Endpoints
    {
        private const string CONTROLLER = "Merchant";
        public const string QUERY = CONTROLLER + "/Query";
    }
}
