/*
 * Positional record carrying a list of transaction models treated as chargebacks.
 */
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase.Actions;

public record UpdateChargebacksAction(List<BatchTransactionModel> Chargebacks);
