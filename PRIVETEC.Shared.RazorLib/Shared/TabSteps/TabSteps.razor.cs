/*
 * Renders a step-by-step layout: a left column with header content and one button per step, a
 * vertical divider, and a content area that holds PanelsContent. Each TabStepsPanel in
 * PanelsContent receives this component through the cascade. It registers through AddTabItem on
 * init and leaves through RemoveTabItem on dispose, so TabStepPanels follows the order in which
 * panels initialize. ActiveTab is the shared state, changed by button clicks or by
 * ActivatePreviousTab and ActivateNextTab, and each of these raises OnTabActivation and
 * re-renders. A panel renders its body only while it is the ActiveTab, and each button can show an
 * icon and colour taken from the panel's Status.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.JsInterop;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Shared.TabSteps;

public class TabSteps : ComponentBase
{
    /// <summary>
    /// SVG path markup strings, passed by GetStepIcon as MudIcon's Icon parameter.
    /// </summary>
    private const string ItemIcon =
        "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.42 0-8-3.58-8-8s3.58-8 8-8 8 3.58 8 8-3.58 8-8 8z\"/>";

    private const string CheckIcon =
        "<path d=\"M0 0h24v24H0V0zm0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16.59 7.58L10 14.17l-3.59-3.58L5 12l5 5 8-8zM12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.42 0-8-3.58-8-8s3.58-8 8-8 8 3.58 8 8-3.58 8-8 8z\"/>";

    /// <summary>
    /// Used only for the dark-mode flag that picks the background of the active button.
    /// </summary>
    [Inject]
    public LocalStorageInterop LocalStorage { get; set; } = default!;

    [Parameter]
    public bool HideStatus { get; set; }

    [Parameter]
    public Action? OnTabActivation { get; set; }

    [Parameter]
    public TabStepsPanel ActiveTab { get; set; } = default!;

    [Parameter]
    public RenderFragment HeaderContent { get; set; } = default!;

    [Parameter]
    public RenderFragment PanelsContent { get; set; } = default!;

    /// <summary>
    /// Filled only by panel registration; the render loop and the previous/next navigation both
    /// index into this list.
    /// </summary>
    public List<TabStepsPanel> TabStepPanels { get; set; } = new();

    private string TabStyle =>
        $"display: flex; justify-content: left; text-align: left; text-transform: inherit;";

    /// <summary>
    /// The active background switches between a dark and a light BlueGray shade according to
    /// LocalStorage.DarkMode, and is evaluated on every render.
    /// </summary>
    private string ActiveTabStyle =>
        $"background-color: {(LocalStorage.DarkMode ? Colors.BlueGray.Darken4 : Colors.BlueGray.Lighten5)};";

    protected override void OnAfterRender(bool firstRender)
    {
        // Falls back to the first panel when nothing is active, without requesting a render; with
        // no panels ActiveTab stays null.
        if (ActiveTab is null)
            ActiveTab = TabStepPanels?.FirstOrDefault()!;
    }

    public string GetTabStyle(TabStepsPanel panel)
    {
        if (panel != ActiveTab)
            return TabStyle;

        return $"{TabStyle} {ActiveTabStyle}";
    }

    /// <summary>
    /// Only Completed shows the check mark; every other status, including unknown
    /// values, uses the plain circle.
    /// </summary>
    public string GetStepIcon(StepStatus progress) => progress switch {
        StepStatus.Incomplete => ItemIcon,
        StepStatus.InProgress => ItemIcon,
        StepStatus.Failed => ItemIcon,
        StepStatus.Completed => CheckIcon,
        _ => ItemIcon
    };

    /// <summary>
    /// Unknown status values fall back to the default colour, the same as Incomplete.
    /// </summary>
    public Color GetStepColor(StepStatus progress) => progress switch {
        StepStatus.Incomplete => Color.Default,
        StepStatus.InProgress => Color.Warning,
        StepStatus.Failed => Color.Info,
        StepStatus.Completed => Color.Success,
        _ => Color.Default
    };

    internal void AddTabItem(TabStepsPanel tabItem)
    {
        TabStepPanels.Add(tabItem);
        // The first panel becomes active; a later one does so only when nothing is active, and
        // LastOrDefault then picks the one just added.
        if (TabStepPanels.Count == 1)
            ActiveTab = tabItem;
        else if (ActiveTab is null)
            ActiveTab = TabStepPanels?.LastOrDefault()!;

        StateHasChanged();
    }

    internal void RemoveTabItem(TabStepsPanel tabItem)
    {
        TabStepPanels.Remove(tabItem);
        // Removing the active step hands activation to the last remaining step rather than to a
        // neighbour; with none left, ActiveTab becomes null.
        if (ActiveTab == tabItem)
            ActiveTab = TabStepPanels?.LastOrDefault()!;

        StateHasChanged();
    }

    public void ActivateTab(TabStepsPanel tabItem)
    {
        // Null and the current step are ignored, so OnTabActivation fires only on a real change;
        // the explicit StateHasChanged also lets code outside an event handler call this.
        if (tabItem is null || ActiveTab == tabItem)
            return;

        ActiveTab = tabItem;
        OnTabActivation?.Invoke();
        StateHasChanged();
    }

    public void ActivatePreviousTab()
    {
        var currentIndex = TabStepPanels.IndexOf(ActiveTab);
        // Does nothing on the first step. Example: with steps A, B, C and C active, IndexOf gives
        // 2 and B becomes active.
        if (currentIndex == 0)
            return;

        ActiveTab = TabStepPanels[currentIndex - 1];
        OnTabActivation?.Invoke();
        StateHasChanged();
    }

    public void ActivateNextTab()
    {
        var lastIndex = TabStepPanels.Count;
        var currentIndex = TabStepPanels.IndexOf(ActiveTab);
        // Count minus one is the last index, so on the last step this does nothing. With an empty
        // list, Count is 0 and IndexOf gives -1, which equals 0 - 1, so it also returns. If
        // ActiveTab is not in the list, IndexOf gives -1 and the first step becomes active.
        if (currentIndex == lastIndex - 1)
            return;

        ActiveTab = TabStepPanels[currentIndex + 1];
        OnTabActivation?.Invoke();
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<CascadingValue<TabSteps>>(0);
        __builder.AddComponentParameter(1, "Value", this);
        __builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(layout =>
        {
            layout.OpenElement(3, "div");
            layout.AddAttribute(4, "class", "d-flex w-100 h-100");

            layout.OpenElement(5, "div");
            layout.AddAttribute(6, "class", "flex-grow-1 h-100");
            layout.AddAttribute(7, "style", "max-width: 300px;");

            layout.OpenComponent<MudText>(8);
            layout.AddComponentParameter(9, "Class", "pa-8");
            layout.AddComponentParameter(10, "Typo", Typo.subtitle1);
            layout.AddComponentParameter(11, "ChildContent", (RenderFragment)(text => text.AddContent(12, HeaderContent)));
            layout.CloseComponent();
            layout.AddMarkupContent(13, "\n            ");

            layout.OpenComponent<MudDivider>(14);
            layout.CloseComponent();
            layout.AddMarkupContent(15, "\n            ");

            layout.OpenElement(16, "div");
            layout.AddAttribute(17, "class", "py-8");
            // Each step becomes a button whose closure captures this iteration's tabItem;
            // IsDisabled disables the button and HideStatus drops the status icon.
            foreach (var tabItem in TabStepPanels)
            {
                layout.OpenComponent<MudButton>(18);
                layout.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ActivateTab(tabItem)));
                layout.AddComponentParameter(20, "Style", GetTabStyle(tabItem));
                layout.AddComponentParameter(21, "FullWidth", true);
                layout.AddComponentParameter(22, "Size", Size.Small);
                layout.AddComponentParameter(23, "Disabled", tabItem.IsDisabled);
                layout.AddComponentParameter(24, "ChildContent", (RenderFragment)(button =>
                {
                    button.OpenElement(25, "div");
                    button.AddAttribute(26, "class", "d-flex px-8 py-4");
                    if (!HideStatus)
                    {
                        button.OpenComponent<MudIcon>(27);
                        button.AddComponentParameter(28, "Class", "mr-3");
                        button.AddComponentParameter(29, "Icon", GetStepIcon(tabItem.Status));
                        button.AddComponentParameter(30, "Color", GetStepColor(tabItem.Status));
                        button.CloseComponent();
                    }

                    button.OpenComponent<MudText>(31);
                    button.AddComponentParameter(32, "ChildContent", (RenderFragment)(text => text.AddContent(33, tabItem.Title)));
                    button.CloseComponent();
                    button.CloseElement();
                }));
                layout.CloseComponent();

                // An optional separator after this step's button, drawn only when the panel sets
                // HasDivider.
                if (tabItem.HasDivider)
                {
                    layout.OpenComponent<MudDivider>(34);
                    layout.AddComponentParameter(35, "Class", "my-5");
                    layout.AddComponentParameter(36, "DividerType", DividerType.Middle);
                    layout.CloseComponent();
                }
            }
            layout.CloseElement();
            layout.CloseElement();
            layout.AddMarkupContent(37, "\n\n        ");

            layout.OpenComponent<MudDivider>(38);
            layout.AddComponentParameter(39, "Vertical", true);
            layout.AddComponentParameter(40, "FlexItem", true);
            layout.CloseComponent();
            layout.AddMarkupContent(41, "\n\n        ");

            layout.OpenElement(42, "div");
            layout.AddAttribute(43, "class", "d-flex justify-center flex-grow-1 h-100 pt-8");
            // The panels live in PanelsContent and are always rendered so they stay registered;
            // only the active one emits markup.
            layout.AddContent(44, PanelsContent);
            layout.CloseElement();

            layout.CloseElement();
        }));
        __builder.CloseComponent();
    }
}
