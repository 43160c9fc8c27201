namespace PRIVETEC.Shared.DTOs.Check.Benefit;

public static class CheckCompanyBenefitExtensions
{
    /// <summary>
    /// A new employee benefit for the given employee, linked to this company benefit and starting
    /// from its type, period, dates and contributions.
    /// </summary>
    public static CheckBenefit GetEmployeeBenefit(this CheckCompanyBenefit companyBenefit, string? employeeId)
    {
        return new CheckBenefit(employeeId)
        {
            CompanyBenefit = companyBenefit.Id,
            BenefitType = companyBenefit.BenefitType,
            Description = companyBenefit.Description,
            Period = companyBenefit.Period,
            EffectiveStart = companyBenefit.EffectiveStart,
            EffectiveEnd = companyBenefit.EffectiveEnd,
            CompanyContributionAmount = companyBenefit.CompanyContributionAmount,
            CompanyContributionPercent = companyBenefit.CompanyContributionPercent,
            CompanyPeriodAmount = companyBenefit.CompanyPeriodAmount,
            EmployeeContributionAmount = companyBenefit.EmployeeContributionAmount,
            EmployeeContributionPercent = companyBenefit.EmployeeContributionPercent,
            EmployeePeriodAmount = companyBenefit.EmployeePeriodAmount,
        };
    }
}
