/*
 * Routable timekeeping page at /payroll/timekeeping under the payroll layout. Unlike the
 * role-checked payroll pages, it renders TimekeepingDisplay directly, with no AuthorizationView
 * and no parameters.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Timekeeping;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Payroll.Timekeeping;

[Authorize]
[Layout(typeof(PayrollLayout))]
[Route("/payroll/timekeeping")]
public class _Timekeeping : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<TimekeepingDisplay>(0);
		builder.CloseComponent();
	}
}
