/*
 * Action that carries a full transaction list, assigned in place of the customer's current list.
 */
using PRIVETEC.Shared.Merchant.Transactions;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Transaction;

public record UpdateCustomerTransactionsAction(List<ConvergeTransaction> Transactions);
