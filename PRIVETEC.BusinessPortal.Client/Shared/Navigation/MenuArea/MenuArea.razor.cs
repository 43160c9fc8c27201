/*
 * Lays out a raised, full-height MudPaper strip holding a MudGrid with spacing 1, and places the
 * caller's content inside that grid.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Shared.Navigation.MenuArea;

public class MenuArea : ComponentBase
{
    /// <summary>
    /// Gets or sets the child content to be rendered inside the menu area grid
    /// </summary>
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        // d-flex with align-center centres the grid vertically inside the paper.
        builder.AddComponentParameter(1, "Class", "d-flex align-center h-100 px-1");
        builder.AddComponentParameter(2, "Elevation", 8);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudGrid>(4);
            paper.AddComponentParameter(5, "Class", "h-100");
            paper.AddComponentParameter(6, "Spacing", 1);
            // Children such as TileButton render MudItem cells, so they arrange themselves as
            // columns of this grid.
            paper.AddAttribute(7, "ChildContent", (RenderFragment)(grid => grid.AddContent(8, ChildContent)));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
