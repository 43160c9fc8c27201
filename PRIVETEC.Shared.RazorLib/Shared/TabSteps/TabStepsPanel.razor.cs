/*
 * Describes one step: it registers with the cascaded TabSteps when initialized and unregisters on
 * dispose. It supplies the Title, Status, IsDisabled and HasDivider values that the parent's step
 * buttons read. It renders only while it is the parent's ActiveTab, as a full-height column with
 * an optional header block, the PanelContent, and an optional footer held at the bottom.
 */
using PRIVETEC.Shared.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Shared.TabSteps;

public class TabStepsPanel : ComponentBase, IDisposable
{
    [CascadingParameter]
    private TabSteps Parent { get; set; } = default!;

    [Parameter]
    public RenderFragment SubheaderContent { get; set; } = default!;

    [Parameter]
    public RenderFragment PanelContent { get; set; } = default!;

    [Parameter]
    public RenderFragment FooterContent { get; set; } = default!;

    [Parameter]
    public string Header { get; set; } = default!;

    [Parameter]
    public bool HideHeaderContent { get; set; } = default!;

    [Parameter]
    public string Title { get; set; } = default!;

    [Parameter]
    public bool IsDisabled { get; set; }

    /// <summary>
    /// Read by the parent to choose this step's button icon and colour.
    /// </summary>
    [Parameter]
    public StepStatus Status { get; set; }

    [Parameter]
    public bool HasDivider { get; set; }

    protected override void OnInitialized()
    {
        // A panel outside TabSteps has no cascaded Parent and fails here with
        // ArgumentNullException.
        if (Parent is null)
        {
            throw new ArgumentNullException(nameof(Parent), "TabPage must exist within a TabControl");
        }

        Parent.AddTabItem(this);
        base.OnInitialized();
    }

    public void Dispose()
    {
        // Keeps the parent's list and ActiveTab in step with the panels still on the page.
        Parent.RemoveTabItem(this);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (Parent.ActiveTab == this)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "d-flex flex-column w-100 h-100");

            __builder.OpenElement(2, "div");
            // The main column is capped at 800px and centred, and it grows to push the footer
            // down.
            __builder.AddAttribute(3, "class", "flex-grow-1 w-100 mx-auto mb-16 px-6");
            __builder.AddAttribute(4, "style", "max-width: 800px;");
            // HideHeaderContent drops the Header and SubheaderContent block; PanelContent still
            // renders.
            if (!HideHeaderContent)
            {
                __builder.OpenElement(5, "div");
                __builder.AddAttribute(6, "class", "mb-16");

                __builder.OpenComponent<MudText>(7);
                __builder.AddComponentParameter(8, "Typo", Typo.h6);
                __builder.AddComponentParameter(9, "Class", "mb-2");
                __builder.AddComponentParameter(10, "ChildContent", (RenderFragment)(text => text.AddContent(11, Header)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(12, "\n                    ");

                __builder.OpenComponent<MudText>(13);
                __builder.AddComponentParameter(14, "Typo", Typo.body1);
                __builder.AddComponentParameter(15, "Style", "max-width: 650px");
                __builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(text => text.AddContent(17, SubheaderContent)));
                __builder.CloseComponent();

                __builder.CloseElement();
            }
            __builder.AddContent(18, PanelContent);
            __builder.CloseElement();

            // The footer is skipped when FooterContent is null. Otherwise mt-auto in the column
            // layout puts it at the bottom, under a divider, with the same 800px width as the main
            // column.
            if (FooterContent is not null)
            {
                __builder.OpenElement(19, "div");
                __builder.AddAttribute(20, "class", "w-100 mt-auto");

                __builder.OpenComponent<MudDivider>(21);
                __builder.CloseComponent();
                __builder.AddMarkupContent(22, "\n                ");

                __builder.OpenElement(23, "div");
                __builder.AddAttribute(24, "class", "d-flex w-100 mx-auto py-4 px-6");
                __builder.AddAttribute(25, "style", "max-width: 800px;");
                __builder.AddContent(26, FooterContent);
                __builder.CloseElement();

                __builder.CloseElement();
            }

            __builder.CloseElement();
        }
    }
}
