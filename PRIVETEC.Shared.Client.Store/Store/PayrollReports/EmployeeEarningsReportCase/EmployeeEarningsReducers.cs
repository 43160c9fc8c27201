/*
 * Fluxor reducers for the employee earnings state. Each update returns a new state that replaces
 * only the fields named by its action and copies the rest from the current state.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.PayrollReports.EmployeeEarningsReportCase;

public static class EmployeeEarningsReducers
{
    [ReducerMethod]
    public static EmployeeEarningsState ResetEmployeeEarningsStateAction(EmployeeEarningsState state, Actions.ResetEmployeeEarningsStateAction action) => state.ResetState();

    [ReducerMethod]
    public static EmployeeEarningsState UpdateEmployeeEarningsAction(EmployeeEarningsState state, Actions.UpdateEmployeeEarningsAction action) => new(action.Employee, state.Employees, action.EmployeePayments);

    [ReducerMethod]
    public static EmployeeEarningsState UpdateEmployeesAction(EmployeeEarningsState state, Actions.UpdateEmployeesAction action) => new(state.SelectedEmployee, action.Employees, state.EmployeePayments);
}
