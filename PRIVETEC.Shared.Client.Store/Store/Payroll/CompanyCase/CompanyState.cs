/*
 * Fluxor feature holding one nullable company, which is null at start and again after reset.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;

public class CompanyState : Feature<CompanyState> 
{
    public CompanyState(CheckCompany? company = default)
    {
        Company = company;
    }
    public CheckCompany? Company { get; set; }

    /// <summary>
    /// Name under which Fluxor registers this feature.
    /// </summary>
    public override string GetName()
    {
        return "Company State";
    }

    protected override CompanyState GetInitialState()
        => new CompanyState(default);

    /// <summary>
    /// Returns a new empty state rather than clearing this instance.
    /// </summary>
    public CompanyState ResetState() =>
        GetInitialState();
}
