/*
 * Summarises the loaded chargebacks as four cards, two money totals and two counts, all computed
 * from the Fluxor chargebacks list on each render. Being a Fluxor component, it re-renders when
 * that state changes, so the cards follow any reload or filter applied elsewhere. A null list
 * gives zero on every card.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.ChargebacksReportCase;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.RazorLib.Shared.Analytics;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System;
using System.Globalization;
using System.Linq;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Chargeback.Components;

public class ChargebackAnalyticsCards : FluxorComponent
{
    [Inject]
    private IState<ChargebacksReportState> ChargebacksReportState { get; set; } = null!;

    /// <summary>
    /// Sums the amounts of rows flagged both as chargeback and as refund. Take rows (chargeback,
    /// refund, 50), (chargeback, no refund, 20) and (neither, 10): this gives 50, NetChargebacks
    /// gives 70, and each of the two counts below gives 1.
    /// </summary>
    private decimal GrossChargebacks => ChargebacksReportState.Value.Chargebacks?
            .Where(x => x is { IsChargeback: true, IsRefund: true })
            .Sum(x => x.Amount) ?? 0;
    /// <summary>
    /// Sums every row flagged as chargeback, whatever its refund flag.
    /// </summary>
    private decimal NetChargebacks => ChargebacksReportState.Value.Chargebacks?
        .Where(x => x.IsChargeback)
        .Sum(x => x.Amount) ?? 0;
    /// <summary>
    /// Uses the same filter as GrossChargebacks but counts the rows instead of summing them; the
    /// count is held as a decimal.
    /// </summary>
    private decimal ChargebacksRefunded => ChargebacksReportState.Value.Chargebacks?
        .Where(x => x is { IsChargeback: true, IsRefund: true })
        .Count() ?? 0;
    /// <summary>
    /// Counts the chargeback rows whose refund flag is off.
    /// </summary>
    private decimal ChargebacksReversed => ChargebacksReportState.Value.Chargebacks?
        .Where(x => x is { IsChargeback: true, IsRefund: false })
        .Count() ?? 0;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(2);
            // On MudBlazor's 12-column grid these spans put four cards in a row on medium screens,
            // two on small screens and one per row on extra-small screens.
            grid.AddComponentParameter(3, "md", 3);
            grid.AddComponentParameter(4, "sm", 6);
            grid.AddComponentParameter(5, "xs", 12);
            grid.AddComponentParameter(6, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<DataCard>(7);
                item.AddComponentParameter(8, "Title", "Gross Chargebacks ($)");
                // "C" formats with the current culture's currency symbol and decimals. The two
                // counts use invariant culture instead and show plain digits.
                item.AddComponentParameter(9, "Data", GrossChargebacks.ToString("C"));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(10);
            grid.AddComponentParameter(11, "md", 3);
            grid.AddComponentParameter(12, "sm", 6);
            grid.AddComponentParameter(13, "xs", 12);
            grid.AddComponentParameter(14, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<DataCard>(15);
                item.AddComponentParameter(16, "Title", "Net Chargebacks ($)");
                item.AddComponentParameter(17, "Data", NetChargebacks.ToString("C"));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(18);
            grid.AddComponentParameter(19, "md", 3);
            grid.AddComponentParameter(20, "sm", 6);
            grid.AddComponentParameter(21, "xs", 12);
            grid.AddComponentParameter(22, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<DataCard>(23);
                item.AddComponentParameter(24, "Title", "Chargebacks Refunded");
                item.AddComponentParameter(25, "Data", ChargebacksRefunded.ToString(CultureInfo.InvariantCulture));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(26);
            grid.AddComponentParameter(27, "md", 3);
            grid.AddComponentParameter(28, "sm", 6);
            grid.AddComponentParameter(29, "xs", 12);
            grid.AddComponentParameter(30, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<DataCard>(31);
                item.AddComponentParameter(32, "Title", "Chargebacks Reversed");
                item.AddComponentParameter(33, "Data", ChargebacksReversed.ToString(CultureInfo.InvariantCulture));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
