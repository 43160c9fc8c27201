/*
 * Places the "Advanced Filter" button beside a filter drawer that starts hidden. On click it opens
 * the drawer with the chargebacks request held in the Fluxor state.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.ChargebacksReportCase;
using PRIVETEC.Shared.RazorLib.Controls;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Chargeback.Controls;

public class AdvancedFilterButton : ComponentBase
{
    [Inject]
    private IState<ChargebacksReportState> ChargebacksReportState { get; set; } = null!;

    private EditChargebacksRequestDrawer? _editChargebacksRequestDrawer;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TableFilterButton>(0);
        builder.AddComponentParameter(1, "OpenFilter", (Action)OpenDrawer);
        builder.AddComponentParameter(2, "ButtonText", "Advanced Filter");
        builder.CloseComponent();
        builder.OpenComponent<EditChargebacksRequestDrawer>(3);
        // Blazor captures the reference after the drawer renders, so it is already set by the time
        // a user can click the button that calls OpenDrawer.
        builder.AddComponentReferenceCapture(4, value => _editChargebacksRequestDrawer = (EditChargebacksRequestDrawer)value);
        builder.CloseComponent();
    }

    private void OpenDrawer()
    {
        _editChargebacksRequestDrawer!.OpenDrawer(ChargebacksReportState.Value.ChargebacksRequest);
    }
}
