/*
 * Fluxor reducers for the employee feature. Each one builds a new EmployeeState from the current
 * state and an action, and copies over every field the action does not set. Selecting and updating
 * both use the shared Replace extension to swap the list entry whose PublicId matches.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;

public static class EmployeeReducers
{
    [ReducerMethod]
    public static EmployeeState ResetEmployeeStateAction(EmployeeState state, ResetEmployeeStateAction action) => state.ResetState();

    [ReducerMethod]
    public static EmployeeState UpdateGetAllEmployeesRequestAction(EmployeeState state, UpdateGetAllEmployeesRequestAction action)
        => new(state.Employees, state.SelectedEmployee, action.GetAllEmployeesRequest);

    [ReducerMethod]
    public static EmployeeState UpdateEmployeesAction(EmployeeState state, UpdateEmployeesAction action)
        => new(action.Employees, state.SelectedEmployee, state.GetAllEmployeesRequest);

    [ReducerMethod]
    public static EmployeeState SelectEmployeeAction(EmployeeState state, SelectEmployeeAction action)
        => new(state.Employees.Replace(x => x.PublicId == action.Employee?.PublicId, action.Employee),
            action.Employee, state.GetAllEmployeesRequest);

    [ReducerMethod]
    public static EmployeeState UpdateEmployeeAction(EmployeeState state, UpdateEmployeeAction action)
    {
        var employees = state.Employees.Replace(x => x.PublicId == action.Employee?.PublicId, action.Employee);

        // The selection follows the update only when the PublicIds match: updating employee 7
        // while 7 is selected refreshes the selection, but updating employee 9 leaves 7 selected.
        return new(employees,
            state.SelectedEmployee?.PublicId == action.Employee?.PublicId ? action.Employee : state.SelectedEmployee, state.GetAllEmployeesRequest);
    }
}
