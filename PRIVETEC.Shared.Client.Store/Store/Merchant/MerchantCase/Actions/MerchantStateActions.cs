/*
 * Actions for the merchant feature: one resets it, and the others carry one merchant or a list.
 */
using PRIVETEC.Shared.Merchant.Merchants;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantCase.Actions;

public record ResetMerchantStateAction();
public record UpdateMerchantAction(MerchantDto Merchant);
public record UpdateMerchantsAction(List<MerchantDto> Merchants);
