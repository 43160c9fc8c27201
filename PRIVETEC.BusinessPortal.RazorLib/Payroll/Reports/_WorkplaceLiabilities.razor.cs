/*
 * Routable workplace liabilities report page under the payroll layout. It renders
 * WorkplaceLiabilitiesDisplay, with no parameters, only as the AuthorizedContent of an
 * AuthorizationView for the ViewReports role.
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
[Route("/payroll/reports/workplace-liabilities")]
public class _WorkplaceLiabilities : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<AuthorizationView<AuthRole>>(0);
		builder.AddComponentParameter(1, "Role", AuthRole.ViewReports);
		builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
		{
			// The display gets no attributes and no parameters, so everything it shows comes from
			// its own code or from injected state.
			content.OpenComponent<WorkplaceLiabilitiesDisplay>(3);
			content.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
