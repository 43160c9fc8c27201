/*
 * Routable payroll reports index at /payroll/reports. Instead of wrapping its content in an
 * AuthorizationView, it renders PayrollReportsDisplay, generic over AuthRole, and hands it two
 * roles, ViewReports and ViewDocuments, as parameters.
 */
using System.Collections.Immutable;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.PayrollReport;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fluxor.Blazor.Web.Components;
using Fluxor;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.RazorLib.Payroll;

[Authorize]
[Layout(typeof(PayrollLayout))]
[Route("/payroll/reports")]
public class _Reports : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<PayrollReportsDisplay<AuthRole>>(0);
		builder.AddComponentParameter(1, "ViewReportsRole", AuthRole.ViewReports);
		builder.AddComponentParameter(2, "ViewDocumentsRole", AuthRole.ViewDocuments);
		builder.CloseComponent();
	}
}
