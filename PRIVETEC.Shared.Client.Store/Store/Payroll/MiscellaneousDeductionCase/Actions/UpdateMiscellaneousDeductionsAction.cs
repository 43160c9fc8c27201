/*
 * Action carrying a replacement list of miscellaneous deductions, while the current selection is
 * kept.
 */
using PRIVETEC.Shared.DTOs.Check.Deduction;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.MiscellaneousDeductionCase.Actions;

public record UpdateMiscellaneousDeductionsAction(List<CheckDeduction> MiscellaneousDeductions);
