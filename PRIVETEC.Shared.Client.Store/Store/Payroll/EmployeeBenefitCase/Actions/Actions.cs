/*
 * Fluxor action records for the employee-benefit store: one resets it, one selects a single
 * CheckBenefit, and one replaces the whole benefit list.
 */
using System.Collections.Generic;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeBenefitCase.Actions
{
    public record ResetEmployeeBenefitStateAction;
    public record SelectEmployeeBenefitAction(PRIVETEC.Shared.DTOs.Check.Benefit.CheckBenefit EmployeeBenefit);
    public record UpdateEmployeeBenefitsAction(List<PRIVETEC.Shared.DTOs.Check.Benefit.CheckBenefit> EmployeeBenefits);
}
