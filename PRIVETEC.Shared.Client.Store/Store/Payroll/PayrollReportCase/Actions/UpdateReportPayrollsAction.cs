/*
 * Carries the payrolls to show in the payroll report.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase.Actions;

public record UpdateReportPayrollsAction(List<CheckPayroll> Payrolls);
