/*
 * Code-behind for an onboarding display component. It gets the business and company Fluxor state
 * stores by injection and takes optional content supplied by the caller.
 */
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll
{
    public partial class OnboardDisplay : ComponentBase
    {
        [Inject] public IState<BusinessState> BusinessState { get; set; } = default!;
        [Inject] public IState<CompanyState> CompanyState { get; set; } = default!;

        [Parameter] public RenderFragment? ImplementationContent { get; set; }
    }
}
