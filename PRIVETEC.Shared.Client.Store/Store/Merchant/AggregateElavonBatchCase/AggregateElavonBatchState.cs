/*
 * Immutable-style Fluxor feature state for the aggregate Elavon batch view. It holds the loaded
 * batch list, the selected batch and a multi-business filter. Reducers never mutate it; they build
 * a new instance through the constructor. The constructor fills in a default filter whenever none
 * is passed.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Filters.Merchant;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.AggregateElavonBatchCase;

public class AggregateElavonBatchState : Feature<AggregateElavonBatchState>
{
    public AggregateElavonBatchState(List<BatchModel>? batches = null, BatchModel? selectedBatch = null, MultiBusinessBatchFilter? batchFilter = null)
    {
        Batches = batches;
        SelectedBatch = selectedBatch;
        // When no filter is given, the range starts on the first day of the current month and ends
        // today. A dispatched null filter therefore falls back to month-to-date.
        BatchFilter = batchFilter ?? new MultiBusinessBatchFilter
        {
            StartDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1),
            EndDate = DateTime.Today
        };
    }

    public MultiBusinessBatchFilter? BatchFilter { get; set; }

    public List<BatchModel>? Batches { get; set; } //NULL = not initialized, Empty List maybe valid
    public BatchModel? SelectedBatch { get; set; }

    public override string GetName() => "Aggregate Elavon Batch State";

    /// <summary>
    /// Fluxor uses this as the starting state. It is also the target of ResetState.
    /// </summary>
    protected override AggregateElavonBatchState GetInitialState()
    {
        return new AggregateElavonBatchState();
    }

    /// <summary>
    /// Ignores the current values and returns a fresh default. The filter is recomputed from
    /// today's date, not copied.
    /// </summary>
    public AggregateElavonBatchState ResetState()
    {
        return GetInitialState();
    }
}
