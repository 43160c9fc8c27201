/*
 * Fluxor feature holding the loaded company benefits and the selected one, both nullable and null
 * at start. Reducers build new instances through the constructor, and reset returns a fresh
 * initial instance.
 */
using PRIVETEC.Shared.DTOs.Check.Benefit;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase;

public class CompanyBenefitState : Feature<CompanyBenefitState> 
{
    public CompanyBenefitState(
        List<CheckCompanyBenefit>? companyBenefits = default,
        CheckCompanyBenefit? selectedCompanyBenefit = default)
    {
        CompanyBenefits = companyBenefits;
        SelectedCompanyBenefit = selectedCompanyBenefit;
    }
    public List<CheckCompanyBenefit>? CompanyBenefits { get; set; }
    public CheckCompanyBenefit? SelectedCompanyBenefit { get; set; }

    /// <summary>
    /// Name under which Fluxor registers this feature.
    /// </summary>
    public override string GetName()
    {
        return "Company Benefit State";
    }

    protected override CompanyBenefitState GetInitialState()
        => new CompanyBenefitState(default, default);

    /// <summary>
    /// Builds a new empty state without reading or copying this one's values.
    /// </summary>
    public CompanyBenefitState ResetState() =>
        GetInitialState();
}
