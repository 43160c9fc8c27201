/*
 * Action carrying a PayrollDto payroll to update.
 */
using PRIVETEC.Shared.Payroll.Payroll;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;

public record UpdatePayrollAction(PayrollDto Payroll);
