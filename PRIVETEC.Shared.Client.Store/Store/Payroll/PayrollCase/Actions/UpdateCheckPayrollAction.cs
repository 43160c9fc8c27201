/*
 * Action carrying a single check payroll to update.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;

public record UpdateCheckPayrollAction(CheckPayroll Payroll);
