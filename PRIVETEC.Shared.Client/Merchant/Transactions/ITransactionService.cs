/*
 * Declares an asynchronous transaction query returning ConvergeTransaction records and a call to
 * send an email receipt, with routes under "Transaction".
 */
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Transactions;

public interface ITransactionService
{
    Task<HttpResult<List<ConvergeTransaction>>> Query( QueryTransactionsRequest request );
    /// <summary>
    /// Returns the non-generic HttpResult, which carries no payload.
    /// </summary>
    Task<HttpResult> SendEmailReceipt( SendEmailReceiptRequest request );

    public static class Endpoints
    {
        private const string CONTROLLER = "Transaction";
        public const string QUERY = CONTROLLER + "/Query";
        public const string SEND_EMAIL_RECEIPT = CONTROLLER + "/SendEmailReceipt";
    }
}
