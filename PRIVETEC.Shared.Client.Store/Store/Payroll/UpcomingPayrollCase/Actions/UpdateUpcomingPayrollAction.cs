/*
 * Carries one upcoming payroll that replaces its stored copy, matched by Id.
 */
using PRIVETEC.Shared.Payroll.Payroll;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.UpcomingPayrollCase.Actions;

public record UpdateUpcomingPayrollAction(UpcomingPayroll UpcomingPayroll);
