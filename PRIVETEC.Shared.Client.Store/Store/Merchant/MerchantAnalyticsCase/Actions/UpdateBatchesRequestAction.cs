/*
 * Positional record wrapping a single batches request as its payload.
 */
using PRIVETEC.Shared.Merchant.Batch;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase.Actions;

public record UpdateBatchesRequestAction(BatchesRequest Request);
