/*
 * Action that resets the monthly payroll report state to its defaults.
 */
namespace PRIVETEC.Shared.Client.Store.Store.PayrollReports.MonthlyPayrollReportCase.Actions;

public record ResetMonthlyPayrollStateAction;
