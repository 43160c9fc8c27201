/*
 * Message record carrying one changed transaction for the transaction reducers.
 */
using PRIVETEC.Shared.Merchant.Transactions;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase.Actions;

public record UpdateTransactionAction(ConvergeTransaction Transaction);
