/*
 * Renders twelve summary cards for the batches report from the Fluxor batches-report state,
 * grouped into deposit batches (type D) and chargeback batches (type C). Each metric is a computed
 * property that is re-evaluated from the current state whenever the component renders.
 * FluxorComponent re-renders when that state changes. BuildRenderTree formats each metric and
 * passes it to AddCard, which wraps a DataCard in a responsive MudItem inside one MudGrid.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.Client.Store.Store.Merchant.BatchesReportCase;
using PRIVETEC.Shared.Enums.Garridex;
using PRIVETEC.Shared.RazorLib.Shared.Analytics;
using System.Globalization;
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Components;

public class BatchesAnalyticsCards : FluxorComponent
{
    /// <summary>
    /// Shared store slice that every metric property below reads from. It is filled by injection
    /// before rendering.
    /// </summary>
    [Inject] private IState<BatchesReportState> BatchesReportState { get; set; } = null!;

    /// <summary>
    /// Sums the amounts of non-null transactions in deposit batches, skipping refunds and
    /// chargebacks. The null-conditional and ?? 0 only cover a null Batches list.
    /// </summary>
    private decimal GrossVolumeProcessed => BatchesReportState.Value.Batches?.Where(x => x.BatchType == BatchType.D)
                                                         .SelectMany(x => x.Transactions)
                                                         .Where(x => x != null && !x.IsRefund && !x.IsChargeback)
                                                         .Sum(x => x.Amount) ?? 0;

    /// <summary>
    /// Uses each deposit batch's own BatchAmount rather than its transactions. Batches whose
    /// transactions include refunds can therefore make this differ from the gross figure.
    /// </summary>
    private decimal NetVolumeProcessed => BatchesReportState.Value.Batches?.Where(x => x.BatchType == BatchType.D)
                                                         .Sum(x => x.BatchAmount) ?? 0;

    /// <summary>
    /// Refunds and RefundsCount apply the same filter over deposit batches: one sums the amounts,
    /// the other counts the transactions.
    /// </summary>
    private decimal Refunds => BatchesReportState.Value.Batches?.Where(x => x.BatchType == BatchType.D)
                                                         .SelectMany(x => x.Transactions)
                                                         .Where(x => x != null && x.IsRefund && !x.IsChargeback)
                                                         .Sum(x => x.Amount) ?? 0;

    private decimal RefundsCount => BatchesReportState.Value.Batches?.Where(x => x.BatchType == BatchType.D)
                                                         .SelectMany(x => x.Transactions)
                                                         .Where(x => x != null && x.IsRefund && !x.IsChargeback)
                                                         .Count() ?? 0;

    /// <summary>
    /// The extremes and the average are taken over BatchAmount of deposit batches only.
    /// </summary>
    private decimal HighestBatch => BatchesReportState.Value.Batches?.Where(x => x.BatchType == BatchType.D)
                                                         .Max(x => x.BatchAmount) ?? 0;
    
    private decimal LowestBatch => BatchesReportState.Value.Batches?.Where(x => x.BatchType == BatchType.D)
        .Min(x => x.BatchAmount) ?? 0;

    private decimal AverageBatch => BatchesReportState.Value.Batches?.Where(x => x.BatchType == BatchType.D)
                                                         .Average(x => x.BatchAmount) ?? 0;

    /// <summary>
    /// Counts are typed as decimal, like the other metrics, and are later printed with the
    /// invariant culture.
    /// </summary>
    private decimal BatchesCount => BatchesReportState.Value.Batches?.Where(x => x.BatchType == BatchType.D).Count() ?? 0;

    /// <summary>
    /// Keeps chargeback transactions that are also flagged as refunds in type C batches.
    /// ChargebacksRefunded counts the same set.
    /// </summary>
    private decimal GrossChargebacks => BatchesReportState.Value.Batches?.Where(x => x.BatchType == BatchType.C)
                                                         .SelectMany(x => x.Transactions)
                                                         .Where(x => x != null && x.IsChargeback && x.IsRefund)
                                                         .Sum(x => x.Amount) ?? 0;

    /// <summary>
    /// Sums every non-null transaction in chargeback batches whatever its flags. For example,
    /// amounts of 40 and 10 give 50.
    /// </summary>
    private decimal NetChargebacks => BatchesReportState.Value.Batches?.Where(x => x.BatchType == BatchType.C)
                                                         .SelectMany(x => x.Transactions).Where(x => x != null).Sum(x => x.Amount) ?? 0;

    private decimal ChargebacksRefunded => BatchesReportState.Value.Batches?.Where(x => x.BatchType == BatchType.C)
                                                         .SelectMany(x => x.Transactions)
                                                         .Where(x => x != null && x.IsChargeback && x.IsRefund)
                                                         .Count() ?? 0;

    /// <summary>
    /// Counts chargeback-batch transactions flagged as chargebacks but not as refunds.
    /// </summary>
    private decimal ChargebacksReversed => BatchesReportState.Value.Batches?.Where(x => x.BatchType == BatchType.C)
                                                        .SelectMany(x => x.Transactions)
                                                         .Where(x => x != null && x.IsChargeback && !x.IsRefund)
                                                         .Count() ?? 0;

    /// <summary>
    /// Builds the tree by hand: a single MudGrid whose child content adds the cards in a fixed
    /// order.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        // The card order inside this fragment is the display order in the grid.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            AddCard(grid, "Gross Volume ($)", GrossVolumeProcessed.ToString("C"));
            AddCard(grid, "Net Volume ($)", NetVolumeProcessed.ToString("C"));
            AddCard(grid, "Refunds ($)", Refunds.ToString("C"));
            // Counts use the invariant culture, while money values use the "C" format, which takes
            // its currency symbol and separators from the current culture.
            AddCard(grid, "Refunds", RefundsCount.ToString(CultureInfo.InvariantCulture));
            AddCard(grid, "Highest Batch ($)", HighestBatch.ToString("C"));
            AddCard(grid, "Lowest Batch ($)", LowestBatch.ToString("C"));
            AddCard(grid, "Average Batch ($)", AverageBatch.ToString("C"));
            AddCard(grid, "Deposit Batches", BatchesCount.ToString(CultureInfo.InvariantCulture));
            AddCard(grid, "Gross Chargebacks ($)", GrossChargebacks.ToString("C"));
            AddCard(grid, "Net Chargebacks ($)", NetChargebacks.ToString("C"));
            AddCard(grid, "Chargebacks Refunded", ChargebacksRefunded.ToString(CultureInfo.InvariantCulture));
            AddCard(grid, "Chargebacks Reversed", ChargebacksReversed.ToString(CultureInfo.InvariantCulture));
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits one grid cell holding a DataCard with the given title and preformatted text.
    /// </summary>
    private static void AddCard(RenderTreeBuilder builder, string title, string data)
    {
        // The region scopes sequence numbers 0 to 5, so repeated calls from the same fragment can
        // reuse them without colliding in the diff.
        builder.OpenRegion(0);
        builder.OpenComponent<MudItem>(1);
        // MudGrid has 12 columns, so these spans give four cards per row at md, two at sm and one
        // at xs.
        builder.AddComponentParameter(2, "md", 3);
        builder.AddComponentParameter(3, "sm", 6);
        builder.AddComponentParameter(4, "xs", 12);
        // The nested fragment captures title and data, so each card keeps its own values when it
        // renders.
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<DataCard>(0);
            item.AddComponentParameter(1, "Title", title);
            item.AddComponentParameter(2, "Data", data);
            item.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
