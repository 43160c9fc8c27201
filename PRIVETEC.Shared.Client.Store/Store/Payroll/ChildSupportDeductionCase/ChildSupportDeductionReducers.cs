/*
 * Fluxor reducers for child support deductions, each building a new state from the incoming one
 * and the action. Reset hands back the initial values, update swaps in a new list while keeping
 * the current selection, and select stores the chosen deduction and also feeds it into the list.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.ChildSupportDeductionCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.ChildSupportDeductionCase;

public static class ChildSupportDeductionReducers 
{
    [ReducerMethod]
    public static ChildSupportDeductionState ResetChildSupportDeductionStateAction(ChildSupportDeductionState state, ResetChildSupportDeductionStateAction action)
       => state.ResetState();

    /// <summary>
    /// The selection is carried over as is, even when the new list no longer holds an item with its
    /// Id.
    /// </summary>
    [ReducerMethod]
    public static ChildSupportDeductionState UpdateChildSupportDeductionsAction(ChildSupportDeductionState state, UpdateChildSupportDeductionsAction action)
        => new ChildSupportDeductionState(action.ChildSupportDeductions, state.SelectedChildSupportDeduction);

    /// <summary>
    /// The predicate matches list items whose Id equals the chosen deduction's Id, and the Replace
    /// extension gets both it and that deduction; its result becomes the new list.
    /// </summary>
    [ReducerMethod]
    public static ChildSupportDeductionState SelectChildSupportDeductionAction(ChildSupportDeductionState state, SelectChildSupportDeductionAction action)
        => new ChildSupportDeductionState(
            state.ChildSupportDeductions.Replace(x => x.Id == action.ChildSupportDeduction?.Id, action.ChildSupportDeduction),
            action.ChildSupportDeduction);
}
