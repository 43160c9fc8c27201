/*
 * Carries a full list of upcoming payrolls to replace the stored list.
 */
using PRIVETEC.Shared.Payroll.Payroll;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.UpcomingPayrollCase.Actions;

public record UpdateUpcomingPayrollsAction(List<UpcomingPayroll> UpcomingPayrolls);
