/*
 * Carries the report's start and end dates, which the state may adjust.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase.Actions;

public record UpdatePayrollReportDateRangeAction(DateTime Start, DateTime End);
