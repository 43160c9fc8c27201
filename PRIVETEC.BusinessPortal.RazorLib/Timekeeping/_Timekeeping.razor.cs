/*
 * Routable timekeeping page at /timekeeping. It matches the page at /payroll/timekeeping: it uses
 * the payroll layout and renders TimekeepingDisplay with no parameters and no AuthorizationView.
 */
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Timekeeping;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Timekeeping;

[Authorize]
[Layout(typeof(PayrollLayout))]
[Route("/timekeeping")]
public class _Timekeeping : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<TimekeepingDisplay>(0);
		builder.CloseComponent();
	}
}
