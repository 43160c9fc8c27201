/*
 * Fluxor reducers for AggregateBillingStatementState, each building a new state that copies over
 * the fields its action does not change. The filter, list and selection actions each replace one
 * field. Updating or deleting a single statement edits the list through the Replace and Delete
 * extensions, matching on PublicId, and also sets the selection.
 */
using PRIVETEC.Shared.Client.Store.Store.Billing.AggregateBillingStatementCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Billing.AggregateBillingStatementCase;

public static class BillingStatementReducers
{
    /// <summary>
    /// Delegates to ResetState, so the filter comes back as a new default BillingStatementFilter.
    /// </summary>
    [ReducerMethod]
    public static AggregateBillingStatementState ResetBillingStatementStateAction
    (AggregateBillingStatementState state, ResetAggregateBillingStatementStateAction action) =>
        state.ResetState();

    [ReducerMethod]
    public static AggregateBillingStatementState UpdateBillingStatementFilterAction
    (AggregateBillingStatementState state, UpdateAggregateBillingStatementFilterAction action) =>
        new
        (
            action.Filter,
            state.BillingStatements,
            state.SelectedBillingStatement
        );

    [ReducerMethod]
    public static AggregateBillingStatementState UpdateBillingStatementsAction
    (AggregateBillingStatementState state, UpdateAggregateBillingStatementsAction action) =>
        new
        (
            state.StatementFilter,
            action.Statements,
            state.SelectedBillingStatement
        );

    [ReducerMethod]
    public static AggregateBillingStatementState SelectBillingStatementAction
    (AggregateBillingStatementState state, SelectAggregateBillingStatementAction action) =>
        new
        (
            state.StatementFilter,
            state.BillingStatements,
            action.Statement
        );

    /// <summary>
    /// Replace is called on BillingStatements with the null-forgiving operator, so this expects the
    /// list to be loaded. If any statement is selected, the selection becomes action.Statement;
    /// with none selected it stays null.
    /// </summary>
    [ReducerMethod]
    public static AggregateBillingStatementState UpdateBillingStatementAction
    (AggregateBillingStatementState state, UpdateAggregateBillingStatementAction action) =>
        new
        (
            state.StatementFilter,
            state.BillingStatements!.Replace(x => x.PublicId == action.Statement.PublicId,
                action.Statement),
            state.SelectedBillingStatement is not null ? action.Statement : state.SelectedBillingStatement
        );

    /// <summary>
    /// Clears the selection only when its PublicId equals the deleted id. For example, with X
    /// selected, deleting X gives null and deleting Y keeps X. With nothing selected the result is
    /// null either way.
    /// </summary>
    [ReducerMethod]
    public static AggregateBillingStatementState DeleteBillingStatementAction
    (AggregateBillingStatementState state, DeleteAggregateBillingStatementAction action) =>
        new
        (
            state.StatementFilter,
            state.BillingStatements!.Delete(x => x.PublicId == action.StatementPId),
            state.SelectedBillingStatement?.PublicId != action.StatementPId
                ? state.SelectedBillingStatement
                : null
        );
}
