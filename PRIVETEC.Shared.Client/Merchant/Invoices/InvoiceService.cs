using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Invoices;

/// <summary>
/// Invoice service implementation
/// </summary>
public class InvoiceService : ApiService, IInvoiceService
{
    public InvoiceService(HttpClient httpClient) : base(httpClient)
    {
    }

    #region Invoice CRUD Operations

    /// <summary>
    /// Creates a new invoice with optional line items
    /// </summary>
    public async Task<HttpResult<Invoice>> Add(CreateInvoiceRequest request)
    {
        // Line items, when present, travel inside the same create request.
        return await PostAsync<CreateInvoiceRequest, Invoice>("Invoice/Add", request);
    }

    /// <summary>
    /// Gets an invoice with line items and payment history
    /// </summary>
    public async Task<HttpResult<Invoice>> Get(QueryInvoiceRequest request)
    {
        return await PostAsync<QueryInvoiceRequest, Invoice>("Invoice/Get", request);
    }

    /// <summary>
    /// Queries a list of invoices
    /// </summary>
    public async Task<HttpResult<List<Invoice>>> Query(QueryInvoicesRequest request)
    {
        return await PostAsync<QueryInvoicesRequest, List<Invoice>>("Invoice/Query", request);
    }

    /// <summary>
    /// Updates an invoice
    /// </summary>
    public async Task<HttpResult<Invoice>> Update(Invoice invoice)
    {
        // Update posts the whole Invoice model as the body, not a separate update request type.
        return await PostAsync<Invoice, Invoice>("Invoice/Update", invoice);
    }

    /// <summary>
    /// Deletes an invoice
    /// </summary>
    public async Task<HttpResult> Delete(DeleteInvoiceRequest request)
    {
        // Delete returns an untyped HttpResult, so no invoice data comes back.
        return await PostAsync("Invoice/Delete", request);
    }

    #endregion

    #region Payment Link Operations

    /// <summary>
    /// Gets a payment link for an invoice
    /// </summary>
    public async Task<HttpResult<InvoicePaymentLinkResponse>> GetPaymentLink(InvoicePaymentLinkRequest request)
    {
        // GetPaymentLink and SendPaymentLink share one request type; only Send returns the
        // Invoice.
        return await PostAsync<InvoicePaymentLinkRequest, InvoicePaymentLinkResponse>("Invoice/GetPaymentLink", request);
    }

    /// <summary>
    /// Sends a payment link to the customer via email/SMS
    /// </summary>
    public async Task<HttpResult<Invoice>> SendPaymentLink(InvoicePaymentLinkRequest request)
    {
        return await PostAsync<InvoicePaymentLinkRequest, Invoice>("Invoice/SendPaymentLink", request);
    }

    #endregion
}
