/*
 * Authorized payroll page for one contractor, shown in PayrollLayout and reached by a URL carrying
 * a GUID. Disposing it dispatches SelectContractorAction with null to the Fluxor store.
 */
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase.Actions;
using PRIVETEC.Shared.RazorLib.Contractor;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Fluxor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

namespace PRIVETEC.BusinessPortal.RazorLib.Payroll.Contractor;

[Authorize]
[Layout(typeof(PayrollLayout))]
[Route("/payroll/contractors/{ContractorPId:guid}")]
public partial class _Contractor : ComponentBase, IDisposable
{
	[Inject]
	public IDispatcher Dispatcher { get; set; }

    [CascadingParameter]
    public AuthenticationState AuthState { get; set; }

    /// <summary>
    /// Filled from the route; the :guid constraint means URLs without a valid GUID never match this
    /// page.
    /// </summary>
    [Parameter]
    public Guid? ContractorPId { get; set; }

    public void Dispose()
    {
        Dispatcher.Dispatch(new SelectContractorAction(null));
    }
}
