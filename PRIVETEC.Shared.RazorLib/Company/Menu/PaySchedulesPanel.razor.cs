using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.RazorLib.PaySchedule.DataGrids;
using PRIVETEC.Shared.RazorLib.Shared.ManagementMenu;

namespace PRIVETEC.Shared.RazorLib.Company.Menu;

/// <summary>
/// Static settings panel that hosts the pay schedule data grid. It has no state and no activation
/// handling, so the grid is always rendered.
/// </summary>
public class PaySchedulesPanel : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ManagementMenuPanel>(0);
        builder.AddComponentParameter(1, "MenuContent", (RenderFragment)(menu =>
            menu.AddMarkupContent(2, "\n        Pay Schedules\n    ")));
        builder.AddComponentParameter(3, "HeaderContent", (RenderFragment)(header =>
            header.AddMarkupContent(4, "\n        Manage Pay Schedules\n    ")));
        builder.AddComponentParameter(5, "PanelContent", (RenderFragment)(panel =>
        {
            panel.OpenComponent<PaySchedulesDataGrid>(6);
            panel.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
