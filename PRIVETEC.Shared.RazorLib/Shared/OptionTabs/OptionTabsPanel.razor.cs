/*
 * Registers itself with the cascaded OptionTabs when initialized and unregisters on dispose. It
 * renders its ChildContent in a padded, full-size div only while it is the parent's ActiveTab.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Shared.OptionTabs;

public class OptionTabsPanel :
	ComponentBase,
	IDisposable
{
	[CascadingParameter]
	private OptionTabs Parent { get; set; } = default!;

	[Parameter]
	public RenderFragment ChildContent { get; set; } = default!;

	[Parameter, EditorRequired]
	public string Title { get; set; } = default!;

	[Parameter, EditorRequired]
	public string Icon { get; set; } = default!;

	protected override void OnInitialized()
	{
		// Without an enclosing OptionTabs there is no cascaded Parent, so initialization fails
		// with ArgumentNullException.
		if (Parent is null)
			throw new ArgumentNullException(nameof(Parent), "OptionTabsPanel must exist within a OptionsTab");

		Parent.AddTabItem(this);
		base.OnInitialized();
	}

	public void Dispose()
	{
		Parent.RemoveTabItem(this);
	}

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// Inactive panels emit nothing but stay alive, so they keep their place in the parent's
		// list.
		if (Parent.ActiveTab == this)
		{
			__builder.OpenComponent<MudElement>(0);
			__builder.AddComponentParameter(1, "HtmlTag", "div");
			__builder.AddComponentParameter(2, "Class", "pa-8");
			__builder.AddComponentParameter(3, "Style", "width: 100%; height: 100%;");
			__builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(content => content.AddContent(5, ChildContent)));
			__builder.CloseComponent();
		}
	}
}
