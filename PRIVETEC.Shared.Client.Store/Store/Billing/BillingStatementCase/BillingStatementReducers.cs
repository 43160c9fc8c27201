/*
 * Fluxor runs these reducers by action type. Each one returns a new BillingStatementState built
 * from the old one, and it carries over the fields the action leaves alone, including the same
 * list reference. Update and delete match on PublicId so that the list and the selected statement
 * stay in step.
 */
using PRIVETEC.Shared.Client.Store.Store.Billing.BillingStatementCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Billing.BillingStatementCase;

public static class BillingStatementReducers
{
    [ReducerMethod]
    public static BillingStatementState ResetBillingStatementStateAction(
        BillingStatementState state, ResetBillingStatementStateAction action) =>
        state.ResetState();

    /// <summary>
    /// Only the filter changes. The statements and the selection are kept as they are.
    /// </summary>
    [ReducerMethod]
    public static BillingStatementState UpdateBillingStatementFilterAction(BillingStatementState state,
        UpdateBillingStatementFilterAction action)
    {
        return new BillingStatementState(action.Filter, state.BillingStatements, state.SelectedBillingStatement);
    }

    [ReducerMethod]
    public static BillingStatementState UpdateBillingStatementsAction(BillingStatementState state,
        UpdateBillingStatementsAction action)
    {
        return new BillingStatementState(state.StatementFilter, action.Statements, state.SelectedBillingStatement);
    }

    /// <summary>
    /// The list is left as it is, so a selected statement does not have to come from
    /// BillingStatements.
    /// </summary>
    [ReducerMethod]
    public static BillingStatementState SelectBillingStatementAction(BillingStatementState state,
        SelectBillingStatementAction action)
    {
        return new BillingStatementState(state.StatementFilter, state.BillingStatements, action.Statement);
    }

    /// <summary>
    /// The entry with the same PublicId is replaced through the Replace extension. The selection is
    /// swapped only when it is the same statement, so an unrelated selection stays put.
    /// </summary>
    [ReducerMethod]
    public static BillingStatementState UpdateBillingStatementAction(BillingStatementState state,
        UpdateBillingStatementAction action)
    {
        return new BillingStatementState(state.StatementFilter,
            state.BillingStatements.Replace(x => x.PublicId == action.Statement.PublicId, action.Statement),
            state.SelectedBillingStatement != null && state.SelectedBillingStatement.PublicId == action.Statement.PublicId
                ? action.Statement
                : state.SelectedBillingStatement);
    }

    /// <summary>
    /// The selection is dropped only when its PublicId equals StatementPId. If the Guid is null and
    /// a statement is selected, the ids differ, so the selection stays.
    /// </summary>
    [ReducerMethod]
    public static BillingStatementState DeleteBillingStatementAction(BillingStatementState state,
        DeleteBillingStatementAction action)
    {
        return new BillingStatementState(state.StatementFilter,
            state.BillingStatements.Delete(x => x.PublicId == action.StatementPId),
            state.SelectedBillingStatement?.PublicId != action.StatementPId ? state.SelectedBillingStatement : null);
    }
}
