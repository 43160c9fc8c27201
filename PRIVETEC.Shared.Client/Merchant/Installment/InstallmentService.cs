using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Installment;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Installment;

/// <summary>
/// Installment Payment service implementation
/// </summary>
public class InstallmentService : ApiService, IInstallmentService
{
    public InstallmentService(HttpClient httpClient) : base(httpClient)
    {
    }

    /// <summary>
    /// Creates a new installment payment
    /// </summary>
    public async Task<HttpResult<InstallmentPayment>> Add(CreateInstallmentPaymentRequest request)
    {
        // The methods mirror RecurringService route for route, under "Installment/".
        return await PostAsync<CreateInstallmentPaymentRequest, InstallmentPayment>("Installment/Add", request);
    }

    /// <summary>
    /// Gets an installment payment
    /// </summary>
    public async Task<HttpResult<InstallmentPayment>> Get(QueryInstallmentPaymentRequest request)
    {
        return await PostAsync<QueryInstallmentPaymentRequest, InstallmentPayment>("Installment/Get", request);
    }

    /// <summary>
    /// Queries a list of installment payments
    /// </summary>
    public async Task<HttpResult<List<InstallmentPayment>>> Query(QueryInstallmentPaymentsRequest request)
    {
        return await PostAsync<QueryInstallmentPaymentsRequest, List<InstallmentPayment>>("Installment/Query", request);
    }

    /// <summary>
    /// Updates an installment payment
    /// </summary>
    public async Task<HttpResult<InstallmentPayment>> Update(UpdateInstallmentPaymentRequest request)
    {
        return await PostAsync<UpdateInstallmentPaymentRequest, InstallmentPayment>("Installment/Update", request);
    }

    /// <summary>
    /// Submits installment payment to the gateway
    /// </summary>
    public async Task<HttpResult<InstallmentPayment>> Submit(SubmitInstallmentPaymentRequest request)
    {
        // Submit is its own call; Update only changes the stored installment payment.
        return await PostAsync<SubmitInstallmentPaymentRequest, InstallmentPayment>("Installment/Submit", request);
    }

    /// <summary>
    /// Deletes an installment payment
    /// </summary>
    public async Task<HttpResult> Delete(DeleteInstallmentPaymentRequest request)
    {
        // Delete returns only an untyped HttpResult.
        return await PostAsync("Installment/Delete", request);
    }
}
