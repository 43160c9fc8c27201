/*
 * Action naming, by processed payroll id, the payroll to remove from state.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;

public record DeletePayrollAction(string CheckPayrollId);
