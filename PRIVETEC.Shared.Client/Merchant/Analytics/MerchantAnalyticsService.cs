/*
 * Implements the merchant analytics queries over HTTP. Each method posts its request to one path
 * from the nested Endpoints class, using the PostAsync inherited from ApiService, and returns the
 * typed HttpResult without changing it. The HttpClient given to the constructor is only passed on
 * to the base class.
 */
using PRIVETEC.Shared.Client.Merchant.Analytics;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Analytics.CardBrandBreakdown;
using PRIVETEC.Shared.Merchant.Analytics.ChargebackResolutionBreakdown;
using PRIVETEC.Shared.Merchant.Analytics.WeeklySalesBreakdown;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Analytics;

public class MerchantAnalyticsService : ApiService, IMerchantAnalyticsService
{
    public MerchantAnalyticsService(HttpClient httpClient) : base(httpClient)
    {
    }

    /// <summary>
    /// The paths are relative, of the form "MerchantAnalytics/&lt;action&gt;", so
    /// CARD_BRAND_BREAKDOWN is "MerchantAnalytics/CardBrandBreakdown"; they resolve against the
    /// HttpClient's base address.
    /// </summary>
    public static class Endpoints
    {
        private const string CONTROLLER = "MerchantAnalytics";

        public const string CARD_BRAND_BREAKDOWN = $"{CONTROLLER}/CardBrandBreakdown";

        public const string WEEKLY_SALES_BREAKDOWN = $"{CONTROLLER}/WeeklySalesBreakdown";

        public const string CHARGEBACK_RESOLUTION_BREAKDOWN = $"{CONTROLLER}/ChargebackResolutionBreakdown";
    }

    public async Task<HttpResult<CardBrandBreakdown>> CardBrandBreakdown(CardBrandBreakdownRequest request)
    {
        // Although these three queries only read data, each one goes through PostAsync, with the
        // request object as the payload.
        return await PostAsync<CardBrandBreakdownRequest, CardBrandBreakdown>(Endpoints.CARD_BRAND_BREAKDOWN, request);
    }

    public async Task<HttpResult<WeeklySalesBreakdown>> WeeklySalesBreakdown(WeeklySalesBreakdownRequest request)
    {
        return await PostAsync<WeeklySalesBreakdownRequest, WeeklySalesBreakdown>(Endpoints.WEEKLY_SALES_BREAKDOWN, request);
    }

    public async Task<HttpResult<ChargebackResolutionBreakdown>> ChargebackResolutionBreakdown(ChargebackResolutionBreakdownRequest request)
    {
        return await PostAsync<ChargebackResolutionBreakdownRequest, ChargebackResolutionBreakdown>(Endpoints.CHARGEBACK_RESOLUTION_BREAKDOWN, request);
    }
}
