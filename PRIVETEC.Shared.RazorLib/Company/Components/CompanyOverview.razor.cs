/*
 * Code-behind for a Fluxor component that takes its company from the injected company store state
 * instead of a parameter, so store updates drive what it shows.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using Microsoft.AspNetCore.Components;
using Fluxor;
using Fluxor.Blazor.Web.Components;

namespace PRIVETEC.Shared.RazorLib.Company.Components;

public partial class CompanyOverview : FluxorComponent
{
    [Inject]
    public IState<CompanyState> CompanyState { get; set; }

    [Parameter, EditorRequired]
    public bool IsThirdParty { get; set; }

    /// <summary>
    /// Read from the store on each access, so it always reflects the current state value.
    /// </summary>
    private CheckCompany Company => CompanyState.Value.Company;
}
