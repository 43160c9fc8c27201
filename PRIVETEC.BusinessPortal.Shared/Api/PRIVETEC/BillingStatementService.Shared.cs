/*
 * Exposes billing statement routes as typed async calls over ApiService. The class serves both
 * this portal's IBillingStatementService and the shared client interface of the same name, which
 * the ClientBilling alias tells apart. Getting, adding, finalizing and deleting each map to one
 * BillingStatement route. Both GetAll overloads hit the same route, and the filtered one adds a
 * business query.
 */
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Billing;
using PRIVETEC.Shared.Client.Services;
using ClientBilling = PRIVETEC.Shared.Client.Billing;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Billing;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;

/// <summary>
/// Read-only access to billing statements.
/// </summary>
public class BillingStatementService : ApiService, IBillingStatementService, ClientBilling.IBillingStatementService
{
    public BillingStatementService(HttpClient httpClient)
        : base(httpClient) { }

    /// <summary>
    /// The nullable Guid is interpolated, so a set id appears in its default hyphenated form and a
    /// null id sends an empty value.
    /// </summary>
    public async Task<HttpResult<BillingStatementModel>> Get(Guid? billingStatementPId) =>
        await GetAsync<BillingStatementModel>(
            "BillingStatement/Get",
            $"billingStatementPId={billingStatementPId}"
        );

    public async Task<HttpResult<List<BillingStatementModel>>> GetAll() =>
        await GetAsync<List<BillingStatementModel>>("BillingStatement/GetAll");

    /// <summary>
    /// Sends only the filter's business; its date bounds are not sent.
    /// </summary>
    public async Task<HttpResult<List<BillingStatementModel>>> GetAll(BillingStatementFilter request) =>
        await GetAsync<List<BillingStatementModel>>("BillingStatement/GetAll", $"businessPId={request.BusinessPId}");

    public async Task<HttpResult<BillingStatementModel>> Add(BillingStatementModel billingStatement) =>
        await PostAsync<BillingStatementModel, BillingStatementModel>("BillingStatement/Add", billingStatement);

    /// <summary>
    /// Finalize is sent as a GET with the id in the query. It returns the statement the server
    /// sends back.
    /// </summary>
    public async Task<HttpResult<BillingStatementModel>> Finalize(Guid? billingStatementPId) =>
        await GetAsync<BillingStatementModel>("BillingStatement/Finalize", $"billingStatementPId={billingStatementPId}");

    public async Task<HttpResult> Delete(Guid? billingStatementPId) =>
        await DeleteAsync("BillingStatement/Delete", $"billingStatementPId={billingStatementPId}");
}
