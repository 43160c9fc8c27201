/*
 * Immutable record wrapping one WeeklySalesBreakdown as the payload of an action.
 */
using PRIVETEC.Shared.Merchant.Analytics.WeeklySalesBreakdown;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase.Actions;

public record UpdateWeeklySalesBreakdownAction(WeeklySalesBreakdown WeeklySalesBreakdown);
