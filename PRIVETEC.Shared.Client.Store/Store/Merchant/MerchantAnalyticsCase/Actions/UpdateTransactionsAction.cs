/*
 * Positional record carrying a list of transaction models as payload.
 */
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase.Actions;

public record UpdateTransactionsAction(List<BatchTransactionModel> Transactions);
