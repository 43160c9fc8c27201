using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Billing;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;

/// <summary>
/// Read-only access to billing statements.
/// </summary>
public class BillingStatementService : ApiService, IBillingStatementService
{
    public BillingStatementService(HttpClient httpClient)
        : base(httpClient) { }

    public async Task<HttpResult<BillingStatementModel>> Get(Guid? billingStatementPId) =>
        await GetAsync<BillingStatementModel>(
            "BillingStatement/Get",
            $"billingStatementPId={billingStatementPId}"
        );

    public async Task<HttpResult<List<BillingStatementModel>>> GetAll() =>
        await GetAsync<List<BillingStatementModel>>("BillingStatement/GetAll");
}
