using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Recurring;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Recurring;

/// <summary>
/// Recurring Payment service implementation
/// </summary>
public class RecurringService : ApiService, IRecurringService
{
    /// <summary>
    /// The HttpClient is handed straight to ApiService, so the base address and any headers it
    /// sends come from however the client was set up.
    /// </summary>
    public RecurringService(HttpClient httpClient) : base(httpClient)
    {
    }

    /// <summary>
    /// Creates a new recurring payment
    /// </summary>
    public async Task<HttpResult<RecurringPayment>> Add(CreateRecurringPaymentRequest request)
    {
        return await PostAsync<CreateRecurringPaymentRequest, RecurringPayment>("Recurring/Add", request);
    }

    /// <summary>
    /// Gets a recurring payment
    /// </summary>
    public async Task<HttpResult<RecurringPayment>> Get(QueryRecurringPaymentRequest request)
    {
        // Get is a POST with a request body, not a query string; the same holds for every lookup
        // here except the terminal and batch Get methods.
        return await PostAsync<QueryRecurringPaymentRequest, RecurringPayment>("Recurring/Get", request);
    }

    /// <summary>
    /// Queries a list of recurring payments
    /// </summary>
    public async Task<HttpResult<List<RecurringPayment>>> Query(QueryRecurringPaymentsRequest request)
    {
        return await PostAsync<QueryRecurringPaymentsRequest, List<RecurringPayment>>("Recurring/Query", request);
    }

    /// <summary>
    /// Updates a recurring payment
    /// </summary>
    public async Task<HttpResult<RecurringPayment>> Update(UpdateRecurringPaymentRequest request)
    {
        return await PostAsync<UpdateRecurringPaymentRequest, RecurringPayment>("Recurring/Update", request);
    }

    /// <summary>
    /// Submits a recurring payment to the gateway
    /// </summary>
    public async Task<HttpResult<RecurringPayment>> Submit(SubmitRecurringPaymentRequest request)
    {
        // Submit posts to its own route instead of Update, so saving changes and sending the
        // payment on are separate calls.
        return await PostAsync<SubmitRecurringPaymentRequest, RecurringPayment>("Recurring/Submit", request);
    }

    /// <summary>
    /// Deletes a recurring payment
    /// </summary>
    public async Task<HttpResult> Delete(DeleteRecurringPaymentRequest request)
    {
        // Delete uses the untyped PostAsync, so the caller gets only an HttpResult and no record
        // back.
        return await PostAsync("Recurring/Delete", request);
    }
}
