/*
 * Positional record carrying a list of batch models as payload.
 */
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase.Actions;

public record UpdateBatchesAction(List<BatchModel> Batches);
