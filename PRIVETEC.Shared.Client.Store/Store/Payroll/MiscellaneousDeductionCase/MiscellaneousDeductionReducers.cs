/*
 * Fluxor reducers for the miscellaneous deduction feature, each returning a new state that keeps
 * any field its action does not set. Reset drops both fields, and a list update keeps the
 * selection. Selecting uses the shared Replace extension to swap the list entry whose Id matches
 * the chosen deduction, then makes that deduction the selection.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.MiscellaneousDeductionCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.MiscellaneousDeductionCase;

public static class MiscellaneousDeductionReducers
{
    [ReducerMethod]
    public static MiscellaneousDeductionState ResetMiscellaneousDeductionStateAction(MiscellaneousDeductionState state, ResetMiscellaneousDeductionStateAction action) => state.ResetState();

    [ReducerMethod]
    public static MiscellaneousDeductionState UpdateMiscellaneousDeductionsAction(MiscellaneousDeductionState state, UpdateMiscellaneousDeductionsAction action)
        => new(action.MiscellaneousDeductions, state.SelectedMiscellaneousDeduction);

    [ReducerMethod]
    public static MiscellaneousDeductionState SelectMiscellaneousDeductionAction(MiscellaneousDeductionState state, SelectMiscellaneousDeductionAction action)
        => new(state.MiscellaneousDeductions.Replace(x => x.Id == action.MiscellaneousDeduction?.Id, action.MiscellaneousDeduction),
            action.MiscellaneousDeduction);
}
