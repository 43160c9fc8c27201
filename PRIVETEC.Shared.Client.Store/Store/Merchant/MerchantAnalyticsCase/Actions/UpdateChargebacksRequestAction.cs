/*
 * Positional record wrapping a transactions request used for the chargeback query.
 */
using PRIVETEC.Shared.Merchant.Batch;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase.Actions;

public record UpdateChargebacksRequestAction(TransactionsRequest Request);
