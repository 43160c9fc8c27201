/*
 * Action carrying the check payroll to mark as selected.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;

public record SelectCheckPayrollAction(CheckPayroll Payroll);
