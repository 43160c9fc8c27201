/*
 * Action naming the company benefit to select and write back into the list.
 */
using PRIVETEC.Shared.DTOs.Check.Benefit;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase.Actions;

public record SelectCompanyBenefitAction(
    CheckCompanyBenefit CompanyBenefit);
