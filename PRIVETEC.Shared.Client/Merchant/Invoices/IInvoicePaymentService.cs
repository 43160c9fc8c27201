/*
 * Declares three asynchronous invoice-payment operations, fetching a customer invoice, obtaining a
 * token and paying, each with its own request and response types wrapped in HttpResult.
 */
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Invoices;

public interface IInvoicePaymentService
{
    Task<HttpResult<QueryCustomerInvoiceResponse>> Get( QueryCustomerInvoiceRequest request );
    Task<HttpResult<InvoicePaymentTokenResponse>> Token( InvoicePaymentTokenRequest request );
    Task<HttpResult<InvoicePaymentResponse>> Pay( InvoicePaymentRequest request );
    
    public static class Endpoints
    {
        /// <summary>
        /// Joined with each action name, so PAY becomes "InvoicePayment/Pay".
        /// </summary>
        private const string CONTROLLER = "InvoicePayment";
        public const string GET = CONTROLLER + "/Get";
        public const string TOKEN = CONTROLLER + "/Token";
        public const string PAY = CONTROLLER + "/Pay";
    }
}
