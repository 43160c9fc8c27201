/*
 * Forwards card sale, return and void requests through the inherited PostAsync, one fixed endpoint
 * string per operation, and returns the HttpResult that wraps the transaction record the server
 * sends back.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Transactions
{
    public class CreditCardService : ApiService, ICreditCardService
    {
        #region Constructor
        public CreditCardService(HttpClient httpClient) : base(httpClient)
        {
        }
        #endregion

        #region API Calls
        public async Task<HttpResult<ConvergeTransaction>> Sale(CreditCardSaleRequest request)
        {
            return await PostAsync<CreditCardSaleRequest, ConvergeTransaction>("CreditCard/Sale", request);
        }
        // ***********************************************************************
        public async Task<HttpResult<ConvergeTransaction>> Return(CreditCardReturnRequest request)
        {
            // Return and Void use the same result type as Sale, so callers read one transaction
            // shape for all three operations.
            return await PostAsync<CreditCardReturnRequest, ConvergeTransaction>("CreditCard/Return", request);
        }
        // ***********************************************************************
        public async Task<HttpResult<ConvergeTransaction>> Void(CreditCardVoidRequest request)
        {
            return await PostAsync<CreditCardVoidRequest, ConvergeTransaction>("CreditCard/Void", request);
        }
        #endregion
    }
}
