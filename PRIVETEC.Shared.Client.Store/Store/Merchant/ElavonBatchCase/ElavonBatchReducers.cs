/*
 * Fluxor reducers that each build a new ElavonBatchState from the current batch list, selected
 * batch and filter, swapping in only what the action carries. Reset hands the work to the state's
 * own ResetState. The two single-batch reducers pass the list through Replace, matched by
 * PublicId, and use the returned list, so the list entry and the selection can be swapped
 * together.
 */
using Fluxor;
using PRIVETEC.Shared.Client.Store.Store.Merchant.ElavonBatchCase.Actions;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.ElavonBatchCase;

public static class ElavonBatchReducers
{
    [ReducerMethod]
    public static ElavonBatchState ResetElavonBatchStateAction(ElavonBatchState state, ResetElavonBatchStateAction action)
    {
        return state.ResetState();
    }

    [ReducerMethod]
    public static ElavonBatchState UpdateElavonBatchFilterAction(ElavonBatchState state, UpdateElavonBatchFilterAction action)
    {
        return new ElavonBatchState(state.Batches, state.SelectedBatch, action.BatchFilter);
    }

    [ReducerMethod]
    public static ElavonBatchState UpdateElavonBatchesAction(ElavonBatchState state, UpdateElavonBatchesAction action)
    {
        return new ElavonBatchState(action.Batches, state.SelectedBatch, state.BatchFilter);
    }

    [ReducerMethod]
    public static ElavonBatchState SelectElavonBatchAction(ElavonBatchState state, SelectElavonBatchAction action)
    {
        // Action.Batch may be null here. The match then compares against a null PublicId, and the
        // next line clears the selection.
        var existingBatches = state.Batches.Replace(x => x.PublicId == action.Batch?.PublicId, action.Batch);
        return new ElavonBatchState(existingBatches, action.Batch, state.BatchFilter);
    }

    [ReducerMethod]
    public static ElavonBatchState UpdateElavonBatchAction(ElavonBatchState state, UpdateElavonBatchAction action)
    {
        var batches = state.Batches.Replace(x => x.PublicId == action.Batch.PublicId, action.Batch);
        // The selection is swapped only when it has the same PublicId. For example, with batch A
        // selected and an update for B, A stays selected. Action.Batch must be non-null, since it
        // is dereferenced directly.
        var selectedBatch = state.SelectedBatch?.PublicId == action.Batch.PublicId ? action.Batch : state.SelectedBatch;
        return new ElavonBatchState(batches, selectedBatch, state.BatchFilter);
    }
}
