/*
 * Fluxor reducers for BatchesReportState, following the same copy-and-replace pattern as the
 * aggregate Elavon reducers. Each reducer builds a new state from the current one plus the
 * action's data. The request carries the date range, and the PublicId keeps the list and the
 * selection consistent.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.BatchesReportCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.BatchesReportCase;

public static class BatchesReportReducers
{

    [ReducerMethod]
    public static BatchesReportState ResetBatchesReportStateAction(BatchesReportState state,
        ResetBatchesReportStateAction action)
    {
        return state.ResetState();
    }

    [ReducerMethod]
    public static BatchesReportState UpdateBatchesRequestAction( BatchesReportState state, UpdateBatchesRequestAction action)
    {
        // Only the request changes. A null request would be replaced by the constructor's 14-day
        // default.
        return new BatchesReportState(state.Batches, state.SelectedBatch, action.Request);
    }

    [ReducerMethod]
    public static BatchesReportState UpdateBatchesAction( BatchesReportState state, UpdateBatchesAction action)
    {
        // The new list replaces the old one, and SelectedBatch is kept even if it is not in the
        // new list.
        return new BatchesReportState(action.Batches, state.SelectedBatch, state.BatchesRequest);
    }

    [ReducerMethod]
    public static BatchesReportState SelectBatchAction( BatchesReportState state, SelectBatchAction action)
    {
        return new BatchesReportState(
            state.Batches.Replace(x=>x.PublicId == action.Batch?.PublicId, action.Batch),
            action.Batch,
            state.BatchesRequest);
    }

    [ReducerMethod]
    public static BatchesReportState UpdateBatchAction( BatchesReportState state, UpdateBatchAction action)
    {
        var batches = state.Batches.Replace(x=>x.PublicId == action.Batch.PublicId, action.Batch);
        // Updates the selection only if it is the same batch by PublicId, so the list and the
        // detail view stay in sync.
        var selectedBatch = state.SelectedBatch?.PublicId == action.Batch.PublicId ? action.Batch : state.SelectedBatch;

        return new BatchesReportState(batches, selectedBatch, state.BatchesRequest);
    }
}
