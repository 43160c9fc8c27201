/*
 * Renders a home-page shortcut as a centered column: a medium secondary-colored MudFab that links
 * to the route's URL with the given icon, wrapped in a MudTooltip, and a bold centered caption
 * beneath it. The render tree is built by hand rather than from markup, and the open and close
 * calls must stay balanced.
 */
namespace PRIVETEC.BusinessPortal.Client.Pages.Home.Components;

using PRIVETEC.Shared.Client.Navigation;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using MudBlazor;

public class HomeNavigationButton : ComponentBase
{
    /// <summary>
    /// Route supplies both the link target and the fallback caption text.
    /// </summary>
    [Parameter, EditorRequired]
    public required UrlRoute Route { get; set; }
    [Parameter, EditorRequired]
    public required string Icon { get; set; }
    [Parameter, EditorRequired]
    public required string Tooltip { get; set; }
    [Parameter]
    public string? Title { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Blazor diffs renders by these literal sequence numbers, so each must stay unique and
        // unchanged between renders.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column justify-center");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "mx-auto");
        builder.OpenComponent<MudTooltip>(4);
        builder.AddComponentParameter(5, nameof(MudTooltip.Text), Tooltip);
        // The tooltip's content is passed as a RenderFragment, so the MudFab is built only when
        // MudTooltip renders its child content.
        builder.AddAttribute(6, nameof(MudTooltip.ChildContent), (RenderFragment)(tooltipBuilder =>
        {
            tooltipBuilder.OpenComponent<MudFab>(7);
            tooltipBuilder.AddComponentParameter(8, nameof(MudFab.Class), "mx-auto");
            tooltipBuilder.AddComponentParameter(9, nameof(MudFab.Color), Color.Secondary);
            tooltipBuilder.AddComponentParameter(10, nameof(MudFab.Size), Size.Medium);
            // StartIcon and Href are passed by string name, so renaming these MudFab parameters is not
            // caught at compile time.
            tooltipBuilder.AddComponentParameter(11, "StartIcon", Icon);
            tooltipBuilder.AddComponentParameter(12, "Href", Route.Url);
            tooltipBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(13, "\n    ");

        builder.OpenComponent<MudText>(14);
        builder.AddComponentParameter(15, nameof(MudText.Class), "mx-auto mt-3 fw-bold");
        builder.AddComponentParameter(16, nameof(MudText.Typo), Typo.body2);
        builder.AddComponentParameter(17, nameof(MudText.Align), Align.Center);
        builder.AddAttribute(18, nameof(MudText.ChildContent), (RenderFragment)(textBuilder =>
        {
            // Only a null Title falls back to Route.Title, so an empty Title shows an empty
            // caption.
            textBuilder.AddContent(19, Title ?? Route.Title);
        }));
        builder.CloseComponent();

        // Closes the outer flex div opened first.
        builder.CloseElement();
    }
}
