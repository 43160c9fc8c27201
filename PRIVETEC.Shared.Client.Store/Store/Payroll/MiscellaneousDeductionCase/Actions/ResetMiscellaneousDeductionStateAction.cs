/*
 * Marker action that puts the miscellaneous deduction state back to its defaults.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Payroll.MiscellaneousDeductionCase.Actions;

public record ResetMiscellaneousDeductionStateAction;
