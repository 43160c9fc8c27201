/*
 * Lays out the chargeback report page: the analytics cards on top, then the data grid inside an
 * elevated paper with a top margin. Both read the same Fluxor chargebacks state, so a reload
 * updates them together.
 */
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Chargeback.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Chargeback;

public class ChargebackReportDisplay : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ChargebackAnalyticsCards>(0);
        builder.CloseComponent();
        builder.OpenComponent<MudPaper>(1);
        builder.AddComponentParameter(2, "Class", "mt-8");
        builder.AddComponentParameter(3, "Elevation", 8);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<ChargebackDataGrid>(5);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
