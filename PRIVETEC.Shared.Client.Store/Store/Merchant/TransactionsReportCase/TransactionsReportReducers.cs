/*
 * Fluxor reducers for the transactions report; each update builds a fresh TransactionsReportState
 * through its constructor, carrying over the fields the action does not touch. Selecting or
 * updating a single item also writes that item into the list by PublicId, so the list and the
 * selection hold the same object.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionsReportCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionsReportCase;

public static class TransactionsReportReducers
{
    [ReducerMethod]
    public static TransactionsReportState ResetTransactionsReportStateAction(TransactionsReportState state, ResetTransactionsReportStateAction action)
    {
        return state.ResetState();
    }
    
    [ReducerMethod]
    public static TransactionsReportState UpdateTransactionsRequestAction(TransactionsReportState state, UpdateTransactionsRequestAction action)
    {
        // Only the request changes; because it is passed in, the constructor's default date window
        // is not applied.
        return new TransactionsReportState(state.Transactions, state.SelectedTransaction, action.Request);
    }
    
    [ReducerMethod]
    public static TransactionsReportState UpdateTransactionsAction(TransactionsReportState state, UpdateTransactionsAction action)
    {
        // The list is replaced as given, so a null list clears it while selection and request are
        // kept.
        return new TransactionsReportState(action.Transactions, state.SelectedTransaction, state.TransactionsRequest);
    }
    
    [ReducerMethod]
    public static TransactionsReportState SelectTransactionAction(TransactionsReportState state, SelectTransactionAction action)
    {
        // A null selection is allowed; the matcher then compares each PublicId against null.
        return new TransactionsReportState(state.Transactions.Replace(x => x.PublicId == action.Transaction?.PublicId, action.Transaction), action.Transaction, state.TransactionsRequest);
    }
    
    [ReducerMethod]
    public static TransactionsReportState UpdateTransactionAction(TransactionsReportState state, UpdateTransactionAction action)
    {
        // The selection is replaced only when its PublicId equals the updated one; otherwise it is
        // kept.
        return new TransactionsReportState(state.Transactions.Replace(x => x.PublicId == action.Transaction.PublicId, action.Transaction), state.SelectedTransaction?.PublicId == action.Transaction.PublicId ? action.Transaction : state.SelectedTransaction, state.TransactionsRequest);
    }
}
