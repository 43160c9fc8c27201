/*
 * Declares asynchronous invoice operations to create, fetch, query, update and delete invoices,
 * plus getting and sending a payment link, each returning an HttpResult, with one route string per
 * method nested in Endpoints.
 */
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Invoices;

public interface IInvoiceService
{
    Task<HttpResult<Invoice>> Add( CreateInvoiceRequest request );
    Task<HttpResult<Invoice>> Get( QueryInvoiceRequest request );
    Task<HttpResult<List<Invoice>>> Query( QueryInvoicesRequest request );
    /// <summary>
    /// Unlike the other methods, takes the full Invoice rather than a dedicated request type.
    /// </summary>
    Task<HttpResult<Invoice>> Update( Invoice request );
    Task<HttpResult> Delete( DeleteInvoiceRequest request );
    Task<HttpResult<InvoicePaymentLinkResponse>> GetPaymentLink( InvoicePaymentLinkRequest request );
    /// <summary>
    /// Shares InvoicePaymentLinkRequest with GetPaymentLink but returns an Invoice instead of a
    /// link response.
    /// </summary>
    Task<HttpResult<Invoice>> SendPaymentLink( InvoicePaymentLinkRequest request );
    
    public static class Endpoints
    {
        private const string CONTROLLER = "Invoice";
        public const string ADD = CONTROLLER + "/Add";
        public const string GET = CONTROLLER + "/Get";
        public const string QUERY = CONTROLLER + "/Query";
        public const string UPDATE = CONTROLLER + "/Update";
        public const string DELETE = CONTROLLER + "/Delete";
        public const string GET_PAYMENT_LINK = CONTROLLER + "/GetPaymentLink";
        public const string SEND_PAYMENT_LINK = CONTROLLER + "/SendPaymentLink";
    }
}
