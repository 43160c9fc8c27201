/*
 * Renders the employees overview as a fixed layout: a row of employee summary cards above a raised
 * paper that holds the employees data grid. It derives from plain ComponentBase, takes no
 * parameters and injects nothing, so it keeps no state of its own and does no loading itself.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.RazorLib.Employee.DataGrids;
using PRIVETEC.Shared.RazorLib.Employee.Components;

namespace PRIVETEC.Shared.RazorLib.Employee;
public class EmployeesDisplay : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(2);
            grid.AddComponentParameter(3, "xs", 12);
            grid.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<EmployeesDataCards>(5);
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(6, "\n    ");

            // Both items use xs 12 with no wider breakpoints, so the cards and the grid stack
            // full-width at every screen size.
            grid.OpenComponent<MudItem>(7);
            grid.AddComponentParameter(8, "xs", 12);
            grid.AddAttribute(9, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudPaper>(10);
                item.AddComponentParameter(11, "Elevation", 8);
                item.AddAttribute(12, "ChildContent", (RenderFragment)(paper =>
                {
                    paper.OpenComponent<EmployeesDataGrid>(13);
                    paper.CloseComponent();
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
