/*
 * A single tab of OptionTabs. On initialization it registers with the cascaded OptionTabs, on
 * disposal it deregisters, and it renders its ChildContent, padded and full size, only while it is
 * the parent's ActiveTab. The parent reads Title and Icon to draw the tab button.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Shared.Components.OptionTabs;

public class OptionTabsPanel : ComponentBase, IDisposable
{
    [CascadingParameter]
    private OptionTabs Parent { get; set; }

    [Parameter]
    public RenderFragment ChildContent { get; set; }

    [Parameter]
    public string Title { get; set; }

    [Parameter]
    public string Icon { get; set; }

    protected override void OnInitialized()
    {
        // Without a cascaded OptionTabs there is nowhere to register, so initialization throws.
        if (Parent == null)
        {
            throw new ArgumentNullException(nameof(Parent), "OptionTabsPanel must exist within a OptionsTab");
        }

        Parent.AddTabItem(this);

        base.OnInitialized();
    }

    public void Dispose()
    {
        Parent.RemoveTabItem(this);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Inactive panels render nothing but stay registered, so their buttons remain visible.
        if (Parent.ActiveTab != this)
        {
            return;
        }

        builder.OpenComponent<MudElement>(0);
        builder.AddComponentParameter(1, "HtmlTag", "div");
        builder.AddComponentParameter(2, "Class", "pa-8");
        builder.AddComponentParameter(3, "Style", "width: 100%; height: 100%;");
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content => content.AddContent(5, ChildContent)));
        builder.CloseComponent();
    }
}
