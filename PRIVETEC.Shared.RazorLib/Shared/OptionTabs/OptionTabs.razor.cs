/*
 * Renders a vertical list of tab buttons beside a content area and shows one panel at a time. The
 * component cascades itself to its child content. Each OptionTabsPanel there registers through
 * AddTabItem when initialized and leaves through RemoveTabItem when disposed, so TabItems follows
 * the order in which panels initialize. ActiveTab is the shared state: a button click goes through
 * ActivateTab, the button list bolds the active title, and each panel renders its body only while
 * it is the parent's ActiveTab.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Shared.OptionTabs;

public class OptionTabs : ComponentBase
{
    /// <summary>
    /// Base style for every tab button: content aligned left, and text that keeps its own case
    /// instead of the button's transform.
    /// </summary>
    private const string TAB_STYLE = $"display: flex; " +
                                     $"justify-content: left; " +
                                     $"text-align: left; " +
                                     $"text-transform: inherit;";

    private const string ACTIVE_TAB_STYLE = $"";

    [Parameter]
    public RenderFragment ChildContent { get; set; } = default!;

    [Parameter]
    public Action? OnTabActivation { get; set; }

    [Parameter]
    public OptionTabsPanel ActiveTab { get; set; } = default!;

    /// <summary>
    /// Filled only by panel registration; the render loop turns each entry into one button.
    /// </summary>
    public List<OptionTabsPanel> TabItems { get; set; } = new();

    protected override void OnInitialized()
    {
        // Starts empty before the first render; panels are created inside that render, so none can
        // have registered yet.
        TabItems = new List<OptionTabsPanel>();
        base.OnInitialized();
    }

    protected override void OnAfterRender(bool firstRender)
    {
        // Picks the first registered panel when no tab is active, without requesting a render, so
        // the choice shows on the next render; with no panels FirstOrDefault yields null and
        // ActiveTab stays null.
        if (ActiveTab is null)
            ActiveTab = TabItems?.FirstOrDefault()!;
    }

    public string GetTabStyle(OptionTabsPanel panel)
    {
        // Comparison is by reference; only the active panel gets ACTIVE_TAB_STYLE appended after a
        // space.
        if (panel != ActiveTab)
            return TAB_STYLE;

        return $"{TAB_STYLE} {ACTIVE_TAB_STYLE}";
    }

    public void ActivateTab(OptionTabsPanel tabItem)
    {
        // Clicking the tab that is already active returns early, so OnTabActivation fires only on
        // a real change. No StateHasChanged is needed for clicks, because the button's
        // EventCallback is created with this component as receiver, which re-renders it after the
        // handler.
        if (ActiveTab == tabItem)
            return;

        ActiveTab = tabItem;
        OnTabActivation?.Invoke();
    }

    internal void AddTabItem(OptionTabsPanel tabItem)
    {
        TabItems.Add(tabItem);
        // The first panel becomes active at once; a later panel becomes active only if nothing is
        // active, and LastOrDefault then picks the one just added. Example: with A active, adding
        // C keeps A active.
        if (TabItems.Count == 1)
            ActiveTab = tabItem;
        else if (ActiveTab is null)
            ActiveTab = TabItems?.LastOrDefault()!;

        // Re-render so the new button appears; the panel checks ActiveTab in its own render.
        StateHasChanged();
    }

    internal void RemoveTabItem(OptionTabsPanel tabItem)
    {
        TabItems.Remove(tabItem);
        // If the removed panel was active, the last remaining panel takes over, or null when none
        // remain.
        if (ActiveTab == tabItem)
            ActiveTab = TabItems?.LastOrDefault()!;

        try
        {
            // InvokeAsync queues the re-render on the component's dispatcher; any exception thrown
            // here is ignored so the removal itself still completes.
            InvokeAsync(StateHasChanged);
        }
        catch (Exception)
        {
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<CascadingValue<OptionTabs>>(0);
        __builder.AddComponentParameter(1, "Value", this);
        __builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(root =>
        {
            root.OpenComponent<MudElement>(3);
            root.AddComponentParameter(4, "HtmlTag", "div");
            root.AddComponentParameter(5, "Class", "d-flex");
            root.AddComponentParameter(6, "Style", "height: 100%;");
            root.AddComponentParameter(7, "ChildContent", (RenderFragment)(layout =>
            {
                layout.OpenComponent<MudElement>(8);
                layout.AddComponentParameter(9, "HtmlTag", "div");
                layout.AddComponentParameter(10, "Class", "d-flex flex-column py-8");
                layout.AddComponentParameter(11, "ChildContent", (RenderFragment)(tabs =>
                {
                    // One button per registered panel, in list order; the click closure captures
                    // this iteration's tabItem, so each button activates its own panel.
                    foreach (var tabItem in TabItems)
                    {
                        tabs.OpenComponent<MudButton>(12);
                        tabs.AddComponentParameter(13, "Style", GetTabStyle(tabItem));
                        tabs.AddComponentParameter(14, "FullWidth", true);
                        tabs.AddComponentParameter(15, "Size", Size.Small);
                        tabs.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ActivateTab(tabItem)));
                        tabs.AddComponentParameter(17, "ChildContent", (RenderFragment)(button =>
                        {
                            button.OpenComponent<MudElement>(18);
                            button.AddComponentParameter(19, "HtmlTag", "div");
                            button.AddComponentParameter(20, "Class", "d-flex pl-5 pr-16 py-4");
                            button.AddComponentParameter(21, "ChildContent", (RenderFragment)(item =>
                            {
                                item.OpenComponent<MudIcon>(22);
                                item.AddComponentParameter(23, "Icon", tabItem.Icon);
                                item.AddComponentParameter(24, "Color", Color.Primary);
                                item.AddComponentParameter(25, "Class", "mr-5 my-auto");
                                item.CloseComponent();

                                // The active title is a bold h6 and the others are body1. The two
                                // branches use separate sequence numbers (26 and 32), so when a
                                // tab's state flips the diff replaces the MudText instead of
                                // patching it.
                                if (tabItem == ActiveTab)
                                {
                                    item.OpenComponent<MudText>(26);
                                    item.AddComponentParameter(27, "Class", "my-auto");
                                    item.AddComponentParameter(28, "Typo", Typo.h6);
                                    item.AddComponentParameter(29, "ChildContent", (RenderFragment)(text =>
                                    {
                                        text.OpenElement(30, "b");
                                        text.AddContent(31, tabItem.Title);
                                        text.CloseElement();
                                    }));
                                    item.CloseComponent();
                                }
                                else
                                {
                                    item.OpenComponent<MudText>(32);
                                    item.AddComponentParameter(33, "Class", "my-auto");
                                    item.AddComponentParameter(34, "Typo", Typo.body1);
                                    item.AddComponentParameter(35, "ChildContent", (RenderFragment)(text => text.AddContent(36, tabItem.Title)));
                                    item.CloseComponent();
                                }
                            }));
                            button.CloseComponent();
                        }));
                        tabs.CloseComponent();
                    }
                }));
                layout.CloseComponent();
                layout.AddMarkupContent(37, "\n\n        ");

                layout.OpenComponent<MudDivider>(38);
                layout.AddComponentParameter(39, "Vertical", true);
                layout.AddComponentParameter(40, "FlexItem", true);
                layout.CloseComponent();
                layout.AddMarkupContent(41, "\n\n        ");

                layout.OpenComponent<MudElement>(42);
                layout.AddComponentParameter(43, "HtmlTag", "div");
                layout.AddComponentParameter(44, "Class", "d-flex flex-grow-1");
                layout.AddComponentParameter(45, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudElement>(46);
                    content.AddComponentParameter(47, "HtmlTag", "div");
                    content.AddComponentParameter(48, "Class", "mx-auto");
                    // ChildContent holds the panels; they are always rendered here so they stay
                    // registered, but each outputs markup only while active.
                    content.AddComponentParameter(49, "ChildContent", (RenderFragment)(panel => panel.AddContent(50, ChildContent)));
                    content.CloseComponent();
                }));
                layout.CloseComponent();
            }));
            root.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}
