/*
 * Routable monthly payroll report page under the payroll layout. It renders MonthlyPayrollDisplay,
 * with no parameters, only as the AuthorizedContent of an AuthorizationView for the ViewReports
 * role.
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
[Route("/payroll/reports/monthly-payroll")]
public class _MonthlyPayroll : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<AuthorizationView<AuthRole>>(0);
		builder.AddComponentParameter(1, "Role", AuthRole.ViewReports);
		// The cast to RenderFragment lets the lambda be passed as a component parameter, so the
		// display is built only when the view invokes the fragment.
		builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
		{
			content.OpenComponent<MonthlyPayrollDisplay>(3);
			content.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
