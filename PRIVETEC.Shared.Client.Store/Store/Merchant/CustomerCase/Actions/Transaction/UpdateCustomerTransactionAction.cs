/*
 * Action that carries one changed transaction, which TransactionReducers merges into the list and
 * the selection.
 */
using PRIVETEC.Shared.Merchant.Transactions;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Transaction;

public record UpdateCustomerTransactionAction(ConvergeTransaction Transaction);
