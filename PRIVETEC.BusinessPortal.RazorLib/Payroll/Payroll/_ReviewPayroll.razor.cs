/*
 * Routable review page for one payroll at /payroll/{id}/review. It passes the id from the URL to
 * ReviewPayrollDisplay, which is built only inside the AuthorizedContent fragment of an
 * AuthorizationView for the ManagePayroll role.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.RazorLib.Payroll;

namespace PRIVETEC.BusinessPortal.RazorLib.Payroll.Payroll;

[Authorize]
[Layout(typeof(PayrollLayout))]
[Route("/payroll/{CheckPayrollId}/review")]
public class _ReviewPayroll : ComponentBase
{
	/// <summary>
	/// Filled from the route segment; the empty-string default only holds before the router sets
	/// parameters.
	/// </summary>
	[Parameter, EditorRequired]
	public string CheckPayrollId { get; set; } = string.Empty;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<AuthorizationView<AuthRole>>(0);
		builder.AddComponentParameter(1, "Role", AuthRole.ManagePayroll);
		builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
		{
			content.OpenComponent<ReviewPayrollDisplay>(3);
			content.AddComponentParameter(4, "CheckPayrollId", CheckPayrollId);
			content.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
