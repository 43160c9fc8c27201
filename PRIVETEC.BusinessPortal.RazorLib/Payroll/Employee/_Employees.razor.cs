/*
 * Routable employee list page under the payroll layout. It renders EmployeesDisplay, with no
 * parameters, as the AuthorizedContent of an AuthorizationView for the ManageEmployees role.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Employee;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;

namespace PRIVETEC.BusinessPortal.RazorLib.Payroll.Employee;

[Authorize]
[Layout(typeof(PayrollLayout))]
[Route("/payroll/employees")]
public class _Employees : ComponentBase
{
	/// <summary>
	/// The sequence numbers are fixed literals, so Blazor's diff can match these frames from one
	/// render to the next.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<AuthorizationView<AuthRole>>(0);
		builder.AddComponentParameter(1, "Role", AuthRole.ManageEmployees);
		builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
		{
			content.OpenComponent<EmployeesDisplay>(3);
			content.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
