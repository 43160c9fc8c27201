/*
 * Declares three merchant analytics queries, for card brand, weekly sales and chargeback
 * resolution breakdowns, each taking its own request type and returning the matching breakdown
 * model.
 */
using PRIVETEC.Shared.Merchant.Analytics.CardBrandBreakdown;
using PRIVETEC.Shared.Merchant.Analytics.ChargebackResolutionBreakdown;
using PRIVETEC.Shared.Merchant.Analytics.WeeklySalesBreakdown;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Analytics;

public interface IMerchantAnalyticsService
{
    Task<HttpResult<CardBrandBreakdown>> CardBrandBreakdown(CardBrandBreakdownRequest request);

    Task<HttpResult<WeeklySalesBreakdown>> WeeklySalesBreakdown(WeeklySalesBreakdownRequest request);

    Task<HttpResult<ChargebackResolutionBreakdown>> ChargebackResolutionBreakdown(ChargebackResolutionBreakdownRequest request);
}
