/*
 * Action carrying the deduction to mark as selected and refresh in the list.
 */
using PRIVETEC.Shared.DTOs.Check.Deduction;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.MiscellaneousDeductionCase.Actions;

public record SelectMiscellaneousDeductionAction(CheckDeduction MiscellaneousDeduction);
