/*
 * Routable page for one payroll. It takes the payroll id from the URL path and an optional flag
 * from the query string, then renders ManagePayrollDisplay with both values inside an
 * AuthorizationView for the ManagePayroll role.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Payroll;

namespace PRIVETEC.BusinessPortal.RazorLib.Payroll.Payroll;

[Authorize]
[Layout(typeof(PayrollLayout))]
[Route("/payroll/{CheckPayrollId}")]
public class _ManagePayroll : ComponentBase
{
	/// <summary>
	/// Bound from the {CheckPayrollId} segment; the route puts no constraint on it, so the segment
	/// text is passed on as it stands.
	/// </summary>
	[Parameter, EditorRequired]
	public string CheckPayrollId { get; set; } = string.Empty;

	/// <summary>
	/// Read from the query string, for example ?loadTimekeepingData=true; when the key is absent,
	/// the value stays false.
	/// </summary>
	[Parameter]
	[SupplyParameterFromQuery]
	public bool LoadTimekeepingData { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<AuthorizationView<AuthRole>>(0);
		builder.AddComponentParameter(1, "Role", AuthRole.ManagePayroll);
		builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
		{
			content.OpenComponent<ManagePayrollDisplay>(3);
			content.AddComponentParameter(4, "CheckPayrollId", CheckPayrollId);
			content.AddComponentParameter(5, "LoadTimekeepingData", LoadTimekeepingData);
			content.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
