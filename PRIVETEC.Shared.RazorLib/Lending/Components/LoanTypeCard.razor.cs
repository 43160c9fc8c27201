/*
 * Renders one titled card inside a responsive grid cell. BuildRenderTree opens the cell and hands
 * it RenderPaper as content, and RenderPaper in turn hands the paper RenderBody, so each method
 * only fills the slot opened by the one before it. The result is the title stacked above the
 * caller's content, under a themed bottom border.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Lending.Components;

public class LoanTypeCard : ComponentBase
{
    [Parameter, EditorRequired]
    public string Title { get; set; } = null!;

    [Parameter, EditorRequired]
    public RenderFragment ChildContent { get; set; } = null!;

    /// <summary>
    /// Built once per instance from the light theme's Info palette colour, and the !important flag
    /// lets this border-bottom take precedence over other rules for the same property.
    /// </summary>
    private string _border = $"border-bottom: 1px solid {CustomThemes.LightTheme.PaletteLight.Info} !important";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Spans are out of 12 grid columns: 4 on md and up gives three cards per row, 6 on sm
        // gives two, and 12 on xs gives one per row.
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "md", 4);
        builder.AddComponentParameter(2, "sm", 6);
        builder.AddComponentParameter(3, "xs", 12);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)RenderPaper);
        builder.CloseComponent();
    }

    private void RenderPaper(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(5);
        builder.AddComponentParameter(6, "Elevation", 6);
        builder.AddComponentParameter(7, "Height", "100%");
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)RenderBody);
        builder.CloseComponent();
    }

    private void RenderBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "pa-4");
        builder.AddAttribute(11, "style", _border);

        builder.OpenComponent<MudText>(12);
        builder.AddComponentParameter(13, "Class", "mb-1");
        builder.AddComponentParameter(14, "Color", Color.Primary);
        builder.AddComponentParameter(15, "Typo", Typo.h6);
        builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(text => text.AddContent(17, Title)));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(18);
        builder.AddComponentParameter(19, "Typo", Typo.body1);
        builder.AddComponentParameter(20, "ChildContent", (RenderFragment)(text => text.AddContent(21, ChildContent)));
        builder.CloseComponent();

        builder.CloseElement();
    }
}
