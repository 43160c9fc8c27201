using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Pricing;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;

/// <summary>
/// Read-only list of merchant pricing.
/// </summary>
public class MerchantPricingService : ApiService, IMerchantPricingService
{
    public MerchantPricingService(HttpClient httpClient)
        : base(httpClient) { }

    public async Task<HttpResult<List<MerchantPricingModel>>> GetAll() =>
        await GetAsync<List<MerchantPricingModel>>("MerchantPricing/GetAll");
}
