/*
 * Wraps the department data grid in a management menu panel with a fixed menu label and header. It
 * takes no parameters and holds no state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.RazorLib.Department.DataGrids;
using PRIVETEC.Shared.RazorLib.Shared.ManagementMenu;

namespace PRIVETEC.Shared.RazorLib.Company.Menu;

public class DepartmentsPanel : ComponentBase
{
    /// <summary>
    /// Sequence numbers are fixed constants so Blazor can match frames between renders; new frames
    /// need numbers not used here.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ManagementMenuPanel>(0);
        builder.AddComponentParameter(1, "MenuContent", (RenderFragment)(menu =>
            menu.AddMarkupContent(2, "\n        Departments\n    ")));
        builder.AddComponentParameter(3, "HeaderContent", (RenderFragment)(header =>
            header.AddMarkupContent(4, "\n        Manage Departments\n    ")));
        builder.AddComponentParameter(5, "PanelContent", (RenderFragment)(panel =>
        {
            panel.OpenComponent<DepartmentDataGrid>(6);
            panel.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
