/*
 * Action with no data that restores the report's default range.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase.Actions;

public record ResetPayrollReportStateAction;
