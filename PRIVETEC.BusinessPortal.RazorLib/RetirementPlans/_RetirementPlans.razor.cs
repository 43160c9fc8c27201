/*
 * Routable retirement plans page that uses OtherProductLayout rather than the payroll layout. It
 * renders RetirementPlansDisplay, with no parameters, only as the AuthorizedContent of an
 * AuthorizationView for the ManageBenefits role.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.RetirementPlans;
using Fluxor.Blazor.Web.Components;
using Fluxor;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.RetirementPlans;

[Authorize]
[Layout(typeof(OtherProductLayout))]
[Route("/retirement-plans")]
public class _RetirementPlans : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// ManageBenefits is the same role that the workers' compensation page checks.
		builder.OpenComponent<AuthorizationView<AuthRole>>(0);
		builder.AddComponentParameter(1, "Role", AuthRole.ManageBenefits);
		builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
		{
			content.OpenComponent<RetirementPlansDisplay>(3);
			content.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
