/*
 * Action carrying a replacement list of check payrolls.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;

public record UpdateCheckPayrollsAction(List<CheckPayroll> Payrolls);
