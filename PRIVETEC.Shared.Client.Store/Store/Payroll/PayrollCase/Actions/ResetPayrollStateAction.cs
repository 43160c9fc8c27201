/*
 * Action with no data that returns payroll state to its initial values.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;

public record ResetPayrollStateAction();
