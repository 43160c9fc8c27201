/*
 * Parameterless record; any two instances compare equal by value.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase.Actions;

public record ResetMerchantAnalyticsStateAction();
