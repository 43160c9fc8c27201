using Fluxor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;
using PRIVETEC.Shared.RazorLib;

namespace PRIVETEC.BusinessPortal.RazorLib.Layouts.Base;

/// <summary>
/// Frame of every signed-in layout: the app bar with the account menu, the drawer with the
/// navigation menu, and the page content.
/// </summary>
public partial class LayoutWrapper : ComponentBase
{
	[Inject] private BrandingConfig BrandingConfig { get; set; }

	[Parameter] public RenderFragment ChildContent { get; set; }

	/// <summary>
	/// Leaves out the app bar, so the content starts at the top of the page.
	/// </summary>
	[Parameter] public bool HideAppbar { get; set; }

	/// <summary>
	/// Leaves out the padding around the content.
	/// </summary>
	[Parameter] public bool RemoveMainPadding { get; set; }

	private bool DrawerOpen { get; set; } = true;

	private void ToggleDrawer() => DrawerOpen = !DrawerOpen;
}
