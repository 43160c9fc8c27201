/*
 * Action that carries one transaction to become the customer's selected transaction.
 */
using PRIVETEC.Shared.Merchant.Transactions;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Transaction;

public record SelectCustomerTransactionAction(ConvergeTransaction Transaction);
