/*
 * Lists merchant pricing through ApiService, serving this portal's interface and the shared client
 * one that the ClientPricing alias names.
 */
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Client.Services;
using ClientPricing = PRIVETEC.Shared.Client.Pricing;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Pricing;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;

/// <summary>
/// Read-only list of merchant pricing.
/// </summary>
public class MerchantPricingService : ApiService, IMerchantPricingService, ClientPricing.IMerchantPricingService
{
    public MerchantPricingService(HttpClient httpClient)
        : base(httpClient) { }

    public async Task<HttpResult<List<MerchantPricingModel>>> GetAll() =>
        await GetAsync<List<MerchantPricingModel>>("MerchantPricing/GetAll");

    /// <summary>
    /// Uses the same GetAll route as the unfiltered call, narrowed by a businessPId query. A null
    /// id sends an empty value.
    /// </summary>
    public async Task<HttpResult<List<MerchantPricingModel>>> GetByBusiness(Guid? businessPId) =>
        await GetAsync<List<MerchantPricingModel>>("MerchantPricing/GetAll", $"businessPId={businessPId}");
}
