/*
 * Lists transactions and asks for emailed receipts. Query posts its filter object and gets a list
 * of transactions back, while SendEmailReceipt posts its request and only learns whether the call
 * succeeded.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Transactions
{
    public class TransactionService : ApiService, ITransactionService
    {
        #region Constructor
        public TransactionService(HttpClient httpClient) : base(httpClient)
        {
        }
        #endregion

        #region API Calls
        public async Task<HttpResult<List<ConvergeTransaction>>> Query(QueryTransactionsRequest request)
        {
            return await PostAsync<QueryTransactionsRequest, List<ConvergeTransaction>>("Transaction/Query", request);
        }
        // ***********************************************************************
        public async Task<HttpResult> SendEmailReceipt(SendEmailReceiptRequest request) 
        { 
            // The single-type PostAsync overload yields a plain HttpResult, so no receipt data
            // comes back.
            return await PostAsync<SendEmailReceiptRequest>("Transaction/SendEmailReceipt", request); 
        }
        #endregion
    }
}
