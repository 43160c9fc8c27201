/*
 * Message record carrying a replacement child support deduction list, which may be null.
 */
using PRIVETEC.Shared.DTOs.Check.Deduction;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.ChildSupportDeductionCase.Actions;

public record UpdateChildSupportDeductionsAction(List<CheckDeduction>? ChildSupportDeductions);
