/*
 * Fetches the payroll pricing model with one parameterless GET through the inherited GetAsync
 * helper and returns its HttpResult unchanged.
 */
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Pricing;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;

public class PayrollPricingService : ApiService, IPayrollPricingService
{
    public PayrollPricingService(HttpClient httpClient)
        : base(httpClient) { }

    public async Task<HttpResult<PayrollPricingModel>> Get() =>
        await GetAsync<PayrollPricingModel>("PayrollPricing/Get");
}
