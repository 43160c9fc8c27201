/*
 * Fluxor reducers that keep the customer state's transaction query, transaction list and selected
 * transaction in step with the dispatched transaction actions. Each reducer writes the action's
 * payload onto the incoming state and then returns state.Copy() as the new state.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Transaction;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Reducers;

public static class TransactionReducers
{
    [ReducerMethod]
    public static CustomerState UpdateTransactionsRequestAction(CustomerState state,
        UpdateCustomerTransactionsRequestAction action)
    {
        state.QueryTransactionsRequest = action.Request;

        return state.Copy();
    }

    [ReducerMethod]
    public static CustomerState UpdateTransactionsAction(CustomerState state, UpdateCustomerTransactionsAction action)
    {
        state.Transactions = action.Transactions;

        return state.Copy();
    }

    [ReducerMethod]
    public static CustomerState SelectTransactionAction(CustomerState state, SelectCustomerTransactionAction action)
    {
        state.SelectedTransaction = action.Transaction;

        return state.Copy();
    }

    [ReducerMethod]
    public static CustomerState UpdateTransactionAction(CustomerState state, UpdateCustomerTransactionAction action)
    {
        // List entries are matched to the incoming transaction by TransactionId.
        state.Transactions
            .Replace(x => x.TransactionId == action.Transaction.TransactionId, action.Transaction);
        // The selection is swapped only when its id equals the updated one, so selecting
        // transaction 5 and updating transaction 7 leaves transaction 5 selected.
        state.SelectedTransaction = state.SelectedTransaction?.TransactionId == action.Transaction.TransactionId
            ? action.Transaction
            : state.SelectedTransaction;

        return state.Copy();
    }
}
