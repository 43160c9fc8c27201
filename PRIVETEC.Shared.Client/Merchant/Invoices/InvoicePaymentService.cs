/*
 * Customer-facing client for paying invoices. Each method posts its request as the body to an
 * InvoicePayment endpoint through the inherited PostAsync and returns the typed HttpResult, and
 * the class keeps no state of its own.
 */
using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Invoices;

/// <summary>
/// Invoice payment service implementation (customer-facing)
/// </summary>
public class InvoicePaymentService : ApiService, IInvoicePaymentService
{
    public InvoicePaymentService(HttpClient httpClient) : base(httpClient)
    {
    }

    /// <summary>
    /// Get goes out as a POST rather than through GetAsync, so the lookup criteria travel in the
    /// request body instead of a query string.
    /// </summary>
    public async Task<HttpResult<QueryCustomerInvoiceResponse>> Get(QueryCustomerInvoiceRequest request)
    {
        return await PostAsync<QueryCustomerInvoiceRequest, QueryCustomerInvoiceResponse>("InvoicePayment/Get", request);
    }

    public async Task<HttpResult<InvoicePaymentTokenResponse>> Token(InvoicePaymentTokenRequest request)
    {
        return await PostAsync<InvoicePaymentTokenRequest, InvoicePaymentTokenResponse>("InvoicePayment/Token", request);
    }

    public async Task<HttpResult<InvoicePaymentResponse>> Pay(InvoicePaymentRequest request)
    {
        return await PostAsync<InvoicePaymentRequest, InvoicePaymentResponse>("InvoicePayment/Pay", request);
    }
}
