/*
 * Routable payroll landing page at /payroll under the payroll layout. It renders PayrollDisplay
 * directly, with no parameters and no AuthorizationView around it.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.RazorLib.Payroll;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Payroll;

[Authorize]
[Layout(typeof(PayrollLayout))]
[Route("/payroll")]
public class _Payroll : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<PayrollDisplay>(0);
		builder.CloseComponent();
	}
}
