/*
 * Computes the currency-formatted figures of a batch summary report from the Fluxor aggregate
 * Elavon batch state. Each property rereads the current state value, so the figures follow
 * whatever batches the store holds at render time. Batches of type D feed the volume, count and
 * per-batch figures, and batches of type C feed only the net chargeback figure. When the batch
 * list is null, every figure falls back to zero, shown as currency or as "0" for the count.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.AggregateElavonBatchCase;
using PRIVETEC.Shared.Enums.Garridex;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Report.Reports.Merchant;

public partial class ElavonBatchSummariesDisplay : FluxorComponent
{
    [Inject]
    public IState<AggregateElavonBatchState> AggregateElavonBatchState { get; set; } = null!;

    /// <summary>
    /// Transactions whose amount is negative or null fail the &gt;= 0 test and are skipped, so
    /// amounts 10, -5 and 20 total 30.
    /// </summary>
    private string TotalVolumeProcessed =>
        AggregateElavonBatchState.Value.Batches?
            .Where(x => x.BatchType == BatchType.D)
            .SelectMany(x => x.Transactions)
            .Where(x => x.Amount >= 0)
            .Sum(x => x.Amount)?
            .ToString("C") ?? 0.ToString("C");
    
    private string TotalVolumeBatched =>
        AggregateElavonBatchState.Value.Batches?
            .Where(x => x.BatchType == BatchType.D)
            .Sum(x => x.BatchAmount)?
            .ToString("C") ?? 0.ToString("C");
    
    /// <summary>
    /// The amounts are nullable, so Max returns null when no type D batch exists and the ??
    /// fallback shows zero; Min and Average below behave the same way.
    /// </summary>
    private string HighestBatch =>
        AggregateElavonBatchState.Value.Batches?
            .Where(x => x.BatchType == BatchType.D)
            .Max(x => x.BatchAmount)?
            .ToString("C") ?? 0.ToString("C");
    
    private string LowestBatch =>
        AggregateElavonBatchState.Value.Batches?
            .Where(x => x.BatchType == BatchType.D)
            .Min(x => x.BatchAmount)?
            .ToString("C") ?? 0.ToString("C");

    /// <summary>
    /// Unlike the volume and average figures, this count keeps transactions with negative amounts.
    /// </summary>
    private string TotalTransactionsProcessed => AggregateElavonBatchState.Value.Batches?
        .Where(x => x.BatchType == BatchType.D)
        .SelectMany(x => x.Transactions)
        .Count()
        .ToString() ?? "0";
    
    private string AverageBatch =>
        AggregateElavonBatchState.Value.Batches?
            .Where(x => x.BatchType == BatchType.D)
            .Average(x => x.BatchAmount)?
            .ToString("C") ?? 0.ToString("C");
    
    /// <summary>
    /// Uses the same non-negative filter as the total, so amounts 10, -5 and 20 average to 15, not
    /// about 8.33.
    /// </summary>
    private string AverageTransaction =>
        AggregateElavonBatchState.Value.Batches?
            .Where(x => x.BatchType == BatchType.D)
            .SelectMany(x => x.Transactions)
            .Where(x => x.Amount >= 0)
            .Average(x => x.Amount)?
            .ToString("C") ?? 0.ToString("C");
    
    private string NetChargeback =>
        AggregateElavonBatchState.Value.Batches?
            .Where(x => x.BatchType == BatchType.C)
            .Sum(x => x.BatchAmount)?
            .ToString("C") ?? 0.ToString("C");
}
