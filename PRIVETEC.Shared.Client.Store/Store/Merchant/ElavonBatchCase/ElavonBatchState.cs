/*
 * Fluxor feature state for Elavon batches, holding a filter, the loaded batch list and the
 * selected batch. Each of these can be passed to the constructor, and GetInitialState passes none
 * of them. Unlike CustomerState, this class has no Copy method.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Filters.Merchant;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.ElavonBatchCase;

public class ElavonBatchState(
    List<BatchModel>? batches = null,
    BatchModel? selectedBatch = null,
    MultiBusinessBatchFilter? batchFilter = null) : Feature<ElavonBatchState>
{
    /// <summary>
    /// When no filter is passed, the range runs from the first day of the current month to today,
    /// read from the local clock when the state is built. On the 17th of a month, for example, it
    /// covers the 1st through the 17th.
    /// </summary>
    public MultiBusinessBatchFilter BatchFilter { get; set; } = batchFilter ?? new()
    {
        StartDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1),
        EndDate = DateTime.Today
    };
    public List<BatchModel>? Batches { get; set; } = batches;
    public BatchModel? SelectedBatch { get; set; } = selectedBatch;
    public override string GetName()
    {
        return "Elavon Batch State";
    }
    /// <summary>
    /// No arguments are passed, so the default filter above is worked out again on every reset.
    /// </summary>
    protected override ElavonBatchState GetInitialState()
    {
        return new ElavonBatchState();
    }
    public ElavonBatchState ResetState()
    {
        return GetInitialState();
    }
}
