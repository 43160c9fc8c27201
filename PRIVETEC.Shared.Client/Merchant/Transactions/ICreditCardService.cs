using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Transactions;

/// <summary>
/// Credit card client service.
/// </summary>
public interface ICreditCardService
{
    /// <summary>
    /// Sale transaction.
    /// </summary>
    /// <param name="request">Request object containing sale data.</param>
    /// <returns>HTTP response containing transaction result.</returns>
    Task<HttpResult<ConvergeTransaction>> Sale( CreditCardSaleRequest request );

    /// <summary>
    /// Return transaction.
    /// </summary>
    /// <param name="request">Request object containing return data.</param>
    /// <returns>HTTP response containing transaction result.</returns>
    Task<HttpResult<ConvergeTransaction>> Return( CreditCardReturnRequest request );

    /// <summary>
    /// Void transaction.
    /// </summary>
    /// <param name="request">Request object containing void data.</param>
    /// <returns>HTTP response containing transaction result.</returns>
    Task<HttpResult<ConvergeTransaction>> Void( CreditCardVoidRequest request );
    
    /// <summary>
    /// Sale, Return and Void each have their own route, and all of them return a transaction.
    /// </summary>
    public static class Endpoints
    {
        /// <summary>
        /// Each route is this prefix plus the action, for example "CreditCard/Void".
        /// </summary>
        private const string CONTROLLER = "CreditCard";
        public const string SALE = CONTROLLER + "/Sale";
        public const string RETURN = CONTROLLER + "/Return";
        public const string VOID = CONTROLLER + "/Void";
    }
}
