/*
 * Fluxor reducers that build a new WorkplaceState for each action instead of changing the current
 * one.
 */
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase;

public static class WorkplaceReducers
{
    [ReducerMethod]
    public static WorkplaceState ResetWorkplaceStateAction(WorkplaceState state, Actions.ResetWorkplaceStateAction action) => new();

    /// <summary>
    /// The workplace list is swapped in, and the current selection is kept as it is.
    /// </summary>
    [ReducerMethod]
    public static WorkplaceState UpdateWorkplacesAction(WorkplaceState state, Actions.UpdateWorkplacesAction action) => new(action.Workplaces, state.SelectedWorkplace);

    /// <summary>
    /// The list item whose PublicId matches the selected workplace is passed to Replace along with
    /// that workplace, so the list and the selection refer to the same object.
    /// </summary>
    [ReducerMethod]
    public static WorkplaceState SelectWorkplaceAction(WorkplaceState state, Actions.SelectWorkplaceAction action) => new(
        state.Workplaces.Replace(x => x.PublicId == action.Workplace?.PublicId, action.Workplace),
        action.Workplace);
}
