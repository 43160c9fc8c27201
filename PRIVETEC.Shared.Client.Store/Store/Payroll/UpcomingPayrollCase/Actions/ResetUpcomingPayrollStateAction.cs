/*
 * Signals that the upcoming payroll state should go back to its empty initial list.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Payroll.UpcomingPayrollCase.Actions;

public record ResetUpcomingPayrollStateAction;
