/*
 * Positional record wrapping one card brand breakdown result as its payload.
 */
using PRIVETEC.Shared.Merchant.Analytics.CardBrandBreakdown;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase.Actions;

public record UpdateCardBrandBreakdownAction(CardBrandBreakdown CardBrandBreakdown);
