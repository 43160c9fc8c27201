/*
 * A vertical tab strip. Child OptionTabsPanel components find this instance through the cascading
 * value, calling AddTabItem on initialization and RemoveTabItem on disposal, so TabItems follows
 * the panels that are currently alive. The left column draws one button per registered panel,
 * styled by GetTabStyle, and a click calls ActivateTab. The right column renders ChildContent,
 * which holds the panels; each panel draws itself only while it is ActiveTab. TabItems must exist
 * before any panel registers, which OnInitialized ensures because it runs before children render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Shared.Components.OptionTabs;

public class OptionTabs : ComponentBase
{
    [Parameter]
    public RenderFragment ChildContent { get; set; }
    [Parameter]
    public Action OnTabActivation { get; set; }

    /// <summary>
    /// The parent can supply this, but it is also reassigned here on registration, removal and
    /// click. A value passed by the parent replaces it whenever parameters are set again.
    /// </summary>
    [Parameter]
    public OptionTabsPanel ActiveTab { get; set; }

    public List<OptionTabsPanel> TabItems { get; set; }

    private readonly string _tabStyle = "display: flex; justify-content: left; text-align: left; text-transform: inherit;";
    /// <summary>
    /// Appended after the base style for the active button only, giving it the BlueGray Lighten5
    /// background.
    /// </summary>
    private readonly string _activeTabStyle = $"background-color: {MudBlazor.Colors.BlueGray.Lighten5};";

    protected override void OnInitialized()
    {
        TabItems = [];

        base.OnInitialized();
    }

    protected override void OnAfterRender(bool firstRender)
    {
        // Fallback when no tab is active after a render: the first registered panel is picked. No
        // re-render is requested here, so the choice shows on the next render.
        ActiveTab ??= TabItems?.FirstOrDefault();
    }

    public string GetTabStyle(OptionTabsPanel panel)
    {
        // Compares references. For the active panel it returns the base style, a space, then the
        // background style; every other panel gets the base style alone.
        return panel == ActiveTab ? $"{_tabStyle} {_activeTabStyle}" : _tabStyle;
    }


    public void ActivateTab(OptionTabsPanel tabItem)
    {
        // Null and the already-active panel are ignored, so OnTabActivation fires only on a real
        // change.
        if (tabItem != null && ActiveTab != tabItem)
        {
            ActiveTab = tabItem;
            OnTabActivation?.Invoke();
        }
    }

    internal void AddTabItem(OptionTabsPanel tabItem)
    {
        TabItems.Add(tabItem);
        // The first panel to register becomes active even if the parent supplied ActiveTab. Later
        // panels become active only when none is.
        if (TabItems.Count == 1)
        {
            ActiveTab = tabItem;
        }
        else
        {
            ActiveTab ??= TabItems?.LastOrDefault();
        }
        // Re-renders so the new panel's button appears in the left column.
        StateHasChanged();
    }

    internal void RemoveTabItem(OptionTabsPanel tabItem)
    {
        TabItems.Remove(tabItem);
        if (ActiveTab == tabItem)
        {
            // If the removed panel was active, the last remaining panel takes over; with none
            // left, ActiveTab becomes null.
            ActiveTab = TabItems?.LastOrDefault();
        }
        try
        {
            // Scheduled through InvokeAsync because removal runs from a panel's Dispose. The task
            // is not awaited, so the catch only covers exceptions raised while scheduling.
            InvokeAsync(StateHasChanged);
        }
        catch (Exception) { }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Cascades this instance to all descendants so each OptionTabsPanel can register itself.
        builder.OpenComponent<CascadingValue<OptionTabs>>(0);
        builder.AddComponentParameter(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)RenderLayout);
        builder.CloseComponent();
    }

    private void RenderLayout(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudElement>(0);
        builder.AddComponentParameter(1, "HtmlTag", "div");
        builder.AddComponentParameter(2, "Class", "d-flex");
        builder.AddComponentParameter(3, "Style", "height: 100%;");
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(layout =>
        {
            layout.OpenComponent<MudElement>(5);
            layout.AddComponentParameter(6, "HtmlTag", "div");
            layout.AddComponentParameter(7, "Class", "d-flex flex-column py-8");
            layout.AddAttribute(8, "ChildContent", (RenderFragment)RenderTabButtons);
            layout.CloseComponent();

            layout.OpenComponent<MudDivider>(9);
            layout.AddComponentParameter(10, "Vertical", true);
            layout.AddComponentParameter(11, "FlexItem", true);
            layout.CloseComponent();

            layout.OpenComponent<MudElement>(12);
            layout.AddComponentParameter(13, "HtmlTag", "div");
            layout.AddComponentParameter(14, "Class", "d-flex flex-grow-1");
            layout.AddAttribute(15, "ChildContent", (RenderFragment)(body =>
            {
                body.OpenComponent<MudElement>(16);
                body.AddComponentParameter(17, "HtmlTag", "div");
                body.AddComponentParameter(18, "Class", "mx-auto");
                body.AddAttribute(19, "ChildContent", (RenderFragment)(content => content.AddContent(20, ChildContent)));
                body.CloseComponent();
            }));
            layout.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderTabButtons(RenderTreeBuilder builder)
    {
        // Draws one button per registered panel, in registration order. Each lambda captures its
        // own loop variable, so a click activates the matching panel.
        foreach (var tabItem in TabItems)
        {
            builder.OpenComponent<MudButton>(0);
            builder.AddComponentParameter(1, "Style", GetTabStyle(tabItem));
            builder.AddComponentParameter(2, "FullWidth", true);
            builder.AddComponentParameter(3, "Size", Size.Small);
            builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ActivateTab(tabItem)));
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(button => RenderTabHeader(button, tabItem)));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// The header shows the panel's Icon in the primary colour, followed by its Title.
    /// </summary>
    private static void RenderTabHeader(RenderTreeBuilder builder, OptionTabsPanel tabItem)
    {
        builder.OpenComponent<MudElement>(0);
        builder.AddComponentParameter(1, "HtmlTag", "div");
        builder.AddComponentParameter(2, "Class", "d-flex pl-5 pr-16 py-4");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenComponent<MudIcon>(4);
            header.AddComponentParameter(5, "Icon", tabItem.Icon);
            header.AddComponentParameter(6, "Color", Color.Primary);
            header.AddComponentParameter(7, "Class", "mr-5");
            header.CloseComponent();

            header.OpenComponent<MudText>(8);
            header.AddAttribute(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, tabItem.Title)));
            header.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
