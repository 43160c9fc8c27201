/*
 * Action with no data; its reducer returns the timesheet feature's initial state.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimesheetCase.Actions;

public record ResetEmployeeTimesheetStateAction;
