/*
 * Action record carrying a list of transactions to dispatch to the store.
 */
using PRIVETEC.Shared.Merchant.Transactions;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase.Actions
{
    public record UpdateTransactionsAction(List<ConvergeTransaction> Transactions);
}
