/*
 * Routable earnings-details report page under the payroll layout. It wraps EarningsDetailsDisplay,
 * which takes no parameters, in an AuthorizationView for the ViewReports role.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.RazorLib.PayrollReport.Reports;

namespace PRIVETEC.BusinessPortal.RazorLib.Payroll.Reports;

[Authorize]
[Layout(typeof(PayrollLayout))]
[Route("/payroll/reports/earnings-details")]
public class _EarningsDetails : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// The display is never opened directly on the page's builder; it exists only in the
		// fragment passed as AuthorizedContent.
		builder.OpenComponent<AuthorizationView<AuthRole>>(0);
		builder.AddComponentParameter(1, "Role", AuthRole.ViewReports);
		builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
		{
			content.OpenComponent<EarningsDetailsDisplay>(3);
			content.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
