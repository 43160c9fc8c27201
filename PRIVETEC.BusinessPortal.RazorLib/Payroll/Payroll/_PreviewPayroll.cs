/*
 * Routable preview page for one payroll. Inside an AuthorizationView that requires the
 * ManagePayroll role, it renders PreviewPayrollDisplay, generic over AuthRole, with the payroll id
 * from the URL.
 */
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.RazorLib.Payroll;
using Most = PRIVETEC.Shared.Client.Store.Store.Payroll;
using Fluxor.Blazor.Web.Components;

namespace PRIVETEC.BusinessPortal.RazorLib.Payroll.Payroll;

[Authorize]
[Layout(typeof(PayrollLayout))]
[Route("/payroll/{CheckPayrollId}/preview")]
public class _PreviewPayroll : ComponentBase
{
	[Parameter, EditorRequired]
	public string CheckPayrollId { get; set; } = string.Empty;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<AuthorizationView<AuthRole>>(0);
		builder.AddComponentParameter(1, "Role", AuthRole.ManagePayroll);
		builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
		{
			content.OpenComponent<PreviewPayrollDisplay<AuthRole>>(3);
			content.AddComponentParameter(4, "CheckPayrollId", CheckPayrollId);
			// ApprovePayroll is not checked here; it is handed to the display as a value for the
			// display to use itself. Entry to this page still rests on ManagePayroll.
			content.AddComponentParameter(5, "ApprovePayrollRole", AuthRole.ApprovePayroll);
			content.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
