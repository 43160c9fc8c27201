/*
 * Action carrying a full list of timesheet models that replaces the stored list.
 */
using PRIVETEC.Shared.Models.Payroll.Timekeeping;

namespace PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimesheetCase.Actions;

public record UpdateEmployeeTimesheetsAction(List<EmployeeTimesheetModel> EmployeeTimesheets);
