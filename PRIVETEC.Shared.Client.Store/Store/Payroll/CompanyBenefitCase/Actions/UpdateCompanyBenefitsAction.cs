/*
 * Action carrying a replacement company benefit list, which may be null.
 */
using PRIVETEC.Shared.DTOs.Check.Benefit;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase.Actions;

public record UpdateCompanyBenefitsAction(
    List<CheckCompanyBenefit>? CompanyBenefits);
