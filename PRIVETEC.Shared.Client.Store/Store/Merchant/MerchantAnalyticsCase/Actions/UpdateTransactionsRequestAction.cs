/*
 * Positional record wrapping a transactions request for the transaction query.
 */
using PRIVETEC.Shared.Merchant.Batch;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase.Actions;

public record UpdateTransactionsRequestAction(TransactionsRequest Request);
