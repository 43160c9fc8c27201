/*
 * Signals that the pay schedule state should go back to its empty initial values.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase.Actions;

public record ResetPayScheduleStateAction;
