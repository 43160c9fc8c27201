/*
 * Routable page for one employee, identified by a GUID in the URL. It renders EmployeeDisplay
 * inside an AuthorizationView for the ManageEmployees role and passes the route id down to it.
 * When the page is disposed, it dispatches SelectEmployeeAction with null through Fluxor.
 */
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.RazorLib.Employee;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;
using Fluxor.Blazor.Web.Components;

namespace PRIVETEC.BusinessPortal.RazorLib.Payroll.Employee;

/// <summary>
/// The :guid constraint makes this route match only path segments that parse as a GUID, and the
/// parsed value binds to EmployeePId.
/// </summary>
[Authorize]
[Layout(typeof(PayrollLayout))]
[Route("/payroll/employees/{EmployeePId:guid}")]
public class _Employee : ComponentBase, IDisposable
{
	[Inject]
	public IDispatcher Dispatcher { get; set; } = null!;

	[CascadingParameter]
	public AuthenticationState AuthState { get; set; } = null!;

	[Parameter]
	public Guid? EmployeePId { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<AuthorizationView<AuthRole>>(0);
		builder.AddComponentParameter(1, "Role", AuthRole.ManageEmployees);
		builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
		{
			content.OpenComponent<EmployeeDisplay>(3);
			content.AddComponentParameter(4, "EmployeePId", EmployeePId);
			content.CloseComponent();
		}));
		builder.CloseComponent();
	}

	/// <summary>
	/// Blazor calls this when the component leaves the render tree, so the null selection is
	/// dispatched on every exit from the page.
	/// </summary>
	void IDisposable.Dispose()
	{
		Dispatcher.Dispatch(new SelectEmployeeAction(null));
	}
}
