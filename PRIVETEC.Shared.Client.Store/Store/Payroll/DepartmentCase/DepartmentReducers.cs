/*
 * Fluxor reducers for DepartmentState. Each one returns a new instance instead of editing the
 * state passed in.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.DepartmentCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.DepartmentCase;

public static class DepartmentReducers
{
    [ReducerMethod]
    public static DepartmentState ResetDepartmentStateAction(DepartmentState state, ResetDepartmentStateAction action)
    {
        // ResetState returns the same value as the feature's initial state, with the list and the
        // selection both null.
        return state.ResetState();
    }

    [ReducerMethod]
    public static DepartmentState UpdateDepartmentsAction(DepartmentState state, UpdateDepartmentsAction action)
    {
        return new DepartmentState(action.Departments,state.SelectedDepartment);
    }

    [ReducerMethod]
    public static DepartmentState SelectDepartmentAction(DepartmentState state, SelectDepartmentAction action)
    {
        // Writes the chosen department into the list via Replace, matched by PublicId, and makes
        // it the selection.
        return new DepartmentState(
            state.Departments.Replace(x => x.PublicId == action.Department?.PublicId, action.Department),
            action.Department);
    }
}
