/*
 * Fluxor feature state holding an optional timesheet list, which is null in the initial state.
 * Fluxor identifies the feature by the name GetName returns.
 */
using PRIVETEC.Shared.Models.Payroll.Timekeeping;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimesheetCase;

public class EmployeeTimesheetState : Feature<EmployeeTimesheetState>
{
    public EmployeeTimesheetState(List<EmployeeTimesheetModel>? employeeTimesheets = null)
    {
        EmployeeTimesheets = employeeTimesheets;
    }

    public List<EmployeeTimesheetModel>? EmployeeTimesheets { get; set; }

    public override string GetName() 
        => "Employee Timesheet State";

    protected override EmployeeTimesheetState GetInitialState()
        => new();

    /// <summary>
    /// Exposes the protected initial-state factory so the reset reducer can return a fresh, empty
    /// state.
    /// </summary>
    public EmployeeTimesheetState ResetState() => GetInitialState();
}
