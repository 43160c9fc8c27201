/*
 * Routable payroll onboarding page. It renders OnboardDisplay inside an AuthorizationView that is
 * given a set of roles instead of a single role.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.OnboardPayroll;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using static PRIVETEC.BusinessPortal.RazorLib.Layouts.PayrollLayout;
using Microsoft.AspNetCore.Components.Forms;

namespace PRIVETEC.BusinessPortal.RazorLib.Payroll;

[Authorize]
[Layout(typeof(PayrollLayout))]
[Route("/payroll/onboard")]
public partial class _Onboard : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<AuthorizationView<AuthRole>>(0);
		// OnboardRoles resolves to a static member of PayrollLayout through the using static
		// directive. It goes in as "Roles" with "RequiresAll" set to true, where the other pages
		// pass a single "Role".
		builder.AddComponentParameter(1, "Roles", OnboardRoles);
		builder.AddComponentParameter(2, "RequiresAll", true);
		builder.AddComponentParameter(3, "AuthorizedContent", (RenderFragment)(content =>
		{
			content.OpenComponent<OnboardDisplay>(4);
			content.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
