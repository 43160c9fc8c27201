/*
 * Fluxor reducers that turn the three transaction actions into a new TransactionState; the update
 * reducers change the incoming state in place and then return a shallow copy, while reset discards
 * it entirely.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase;

public static class TransactionReducers
{
    [ReducerMethod]
    public static TransactionState ResetTransactionStateAction(TransactionState state, ResetTransactionStateAction action)
    {
        return state.ResetState();
    }
    
    [ReducerMethod]
    public static TransactionState UpdateTransactionsAction(TransactionState state, UpdateTransactionsAction action)
    {
        // The list reference is stored as given, so a null list clears the state's list.
        state.Transactions = action.Transactions;
        // Copy yields a new object so the store sees a changed state, though the list itself is
        // shared with the old one.
        return state.Copy();
    }
    
    [ReducerMethod]
    public static TransactionState UpdateTransactionAction(TransactionState state, UpdateTransactionAction action)
    {
        // The matcher picks entries by TransactionId; when the list is null the ?. skips the call.
        state.Transactions?.Replace(x => x.TransactionId == action.Transaction.TransactionId, action.Transaction);
        // The selection takes the new transaction only when it has the same TransactionId; a null
        // selection stays null.
        state.SelectedTransaction = state.SelectedTransaction?.TransactionId == action.Transaction.TransactionId ? action.Transaction : state.SelectedTransaction;
        return state.Copy();
    }
}
