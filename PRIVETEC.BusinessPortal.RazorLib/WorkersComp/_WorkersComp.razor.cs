/*
 * Routable workers' compensation page under OtherProductLayout. It renders WorkersCompDisplay,
 * which takes no parameters, only as the AuthorizedContent of an AuthorizationView that requires
 * the ManageBenefits role.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.WorkersComp;
using Fluxor.Blazor.Web.Components;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Microsoft.AspNetCore.Components.Authorization;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;

namespace PRIVETEC.BusinessPortal.RazorLib.WorkersComp;

[Authorize]
[Layout(typeof(OtherProductLayout))]
[Route("/workers-compensation")]
public class _WorkersComp : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// This page checks ManageBenefits just as the retirement plans page does, so the two pages
		// share both their layout and their role.
		builder.OpenComponent<AuthorizationView<AuthRole>>(0);
		builder.AddComponentParameter(1, "Role", AuthRole.ManageBenefits);
		builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
		{
			content.OpenComponent<WorkersCompDisplay>(3);
			content.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
