/*
 * Shows twelve summary cards computed from the transactions held in the Fluxor transactions report
 * state. Each metric is a computed property that filters the state's Transactions by their
 * IsRefund and IsChargeback flags and then sums, counts or aggregates Amount, so every render
 * recomputes the values from the current state. BuildRenderTree reads the properties in turn and
 * passes each formatted value to DataCardItem, which wraps one DataCard in a responsive MudItem. A
 * null Transactions list yields zero for every metric.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using MudBlazor;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionsReportCase;
using PRIVETEC.Shared.RazorLib.Shared.Analytics;
using System.Globalization;
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.Components;

public class TransactionsAnalyticsCards : FluxorComponent
{
    /// <summary>
    /// Fluxor injects this state, and FluxorComponent re-renders the component when the state
    /// changes.
    /// </summary>
    [Inject]
    private IState<TransactionsReportState> TransactionsReportState { get; set; } = null!;
    
    /// <summary>
    /// Counts only entries flagged neither refund nor chargeback; for a 100 sale, a 40 sale and a
    /// 30 refund this gives 140.
    /// </summary>
    private decimal GrossSales => TransactionsReportState.Value.Transactions?
        .Where(x => x != null && !x.IsRefund && !x.IsChargeback)
        .Sum(x => x.Amount) ?? 0;

    /// <summary>
    /// Sums every entry whatever its flags, so the same 100, 40 and 30 example gives 170.
    /// </summary>
    private decimal NetSales => TransactionsReportState.Value.Transactions?
        .Sum(x => x.Amount) ?? 0;

    private decimal Refunds => TransactionsReportState.Value.Transactions?
        .Where(x => x != null && x.IsRefund && !x.IsChargeback)
        .Sum(x => x.Amount) ?? 0;

    private decimal RefundsCount => TransactionsReportState.Value.Transactions?
        .Where(x => x != null && x.IsRefund && !x.IsChargeback)
        .Count() ?? 0;

    private decimal HighestTransaction => TransactionsReportState.Value.Transactions?
        .Where(x => x != null && !x.IsRefund && !x.IsChargeback)
        ?.Max(x => x.Amount) ?? 0;

    private decimal LowestTransaction => TransactionsReportState.Value.Transactions?
        .Where(x => x != null && !x.IsRefund && !x.IsChargeback)
        ?.Min(x => x.Amount) ?? 0;

    private decimal AverageTransaction => TransactionsReportState.Value.Transactions?
        .Where(x => x != null && !x.IsRefund && !x.IsChargeback)
        ?.Average(x => x.Amount) ?? 0;

    private decimal TransactionsCount => TransactionsReportState.Value.Transactions?
        .Where(x => x != null && !x.IsRefund && !x.IsChargeback)
        .Count() ?? 0;

    /// <summary>
    /// Selects entries flagged both chargeback and refund, the same set that ChargebacksRefunded
    /// counts.
    /// </summary>
    private decimal GrossChargebacks => TransactionsReportState.Value.Transactions?
        .Where(x => x != null && x.IsChargeback && x.IsRefund)
        .Sum(x => x.Amount) ?? 0;

    /// <summary>
    /// Sums every chargeback, refunded or not, so it equals GrossChargebacks plus the amounts of
    /// the entries ChargebacksReversed counts.
    /// </summary>
    private decimal NetChargebacks => TransactionsReportState.Value.Transactions?
        .Where(x => x.IsChargeback)
        .Sum(x => x.Amount) ?? 0;

    private decimal ChargebacksRefunded => TransactionsReportState.Value.Transactions?
        .Where(x => x != null && x.IsChargeback && x.IsRefund)
        .Count() ?? 0;
    
    /// <summary>
    /// Counts chargebacks that carry no refund flag.
    /// </summary>
    private decimal ChargebacksReversed => TransactionsReportState.Value.Transactions?
        .Where(x => x != null && x.IsChargeback && !x.IsRefund)
        .Count() ?? 0;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The sequence numbers are fixed literals, so Blazor's diff matches each card to the same
        // slot on every render.
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            grid.AddContent(0, DataCardItem("Gross Sales ($)", GrossSales.ToString("C")));
            grid.AddContent(1, DataCardItem("Net Sales ($)", NetSales.ToString("C")));
            grid.AddContent(2, DataCardItem("Refunds ($)", Refunds.ToString("C")));
            // Counts are decimals printed with the invariant culture as plain digits, while money
            // values use "C", which follows the current culture's currency format.
            grid.AddContent(3, DataCardItem("Refunds", RefundsCount.ToString(CultureInfo.InvariantCulture)));
            grid.AddContent(4, DataCardItem("Highest Transaction ($)", HighestTransaction.ToString("C")));
            grid.AddContent(5, DataCardItem("Lowest Transaction ($)", LowestTransaction.ToString("C")));
            grid.AddContent(6, DataCardItem("Average Transaction ($)", AverageTransaction.ToString("C")));
            grid.AddContent(7, DataCardItem("Transactions", TransactionsCount.ToString(CultureInfo.InvariantCulture)));
            grid.AddContent(8, DataCardItem("Gross Chargebacks ($)", GrossChargebacks.ToString("C")));
            grid.AddContent(9, DataCardItem("Net Chargebacks ($)", NetChargebacks.ToString("C")));
            grid.AddContent(10, DataCardItem("Chargebacks Refunded", ChargebacksRefunded.ToString(CultureInfo.InvariantCulture)));
            grid.AddContent(11, DataCardItem("Chargebacks Reversed", ChargebacksReversed.ToString(CultureInfo.InvariantCulture)));
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// In MudBlazor's 12-column grid, these widths put four cards per row at md, two at sm and one
    /// at xs.
    /// </summary>
    private static RenderFragment DataCardItem(string title, string data) => item =>
    {
        item.OpenComponent<MudItem>(0);
        item.AddComponentParameter(1, "md", 3);
        item.AddComponentParameter(2, "sm", 6);
        item.AddComponentParameter(3, "xs", 12);
        item.AddAttribute(4, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<DataCard>(0);
            card.AddComponentParameter(1, "Title", title);
            card.AddComponentParameter(2, "Data", data);
            card.CloseComponent();
        }));
        item.CloseComponent();
    };
}
