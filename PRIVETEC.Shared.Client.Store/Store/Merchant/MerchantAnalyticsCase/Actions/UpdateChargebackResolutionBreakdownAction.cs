/*
 * Positional record wrapping one chargeback resolution breakdown result, compared by value as
 * records are.
 */
using PRIVETEC.Shared.Merchant.Analytics.ChargebackResolutionBreakdown;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase.Actions;

public record UpdateChargebackResolutionBreakdownAction(ChargebackResolutionBreakdown ChargebackResolutionBreakdown);
