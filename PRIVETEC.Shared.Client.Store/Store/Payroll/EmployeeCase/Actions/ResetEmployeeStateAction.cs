/*
 * Marker action that, once dispatched, puts the employee state back to its defaults.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;

public record ResetEmployeeStateAction;
