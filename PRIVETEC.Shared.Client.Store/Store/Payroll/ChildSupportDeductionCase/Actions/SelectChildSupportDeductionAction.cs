/*
 * Message record choosing one check deduction as the child support selection.
 */
using PRIVETEC.Shared.DTOs.Check.Deduction;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.ChildSupportDeductionCase.Actions;

public record SelectChildSupportDeductionAction(CheckDeduction ChildSupportDeduction);
