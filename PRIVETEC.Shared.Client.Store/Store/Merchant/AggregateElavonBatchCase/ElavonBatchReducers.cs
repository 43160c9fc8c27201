/*
 * Fluxor reducers for AggregateElavonBatchState. Each one copies the unchanged parts of the
 * current state into a new instance and swaps in only what the action carries. Select and update
 * keep the list entry and the selected batch in step by matching on PublicId.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.AggregateElavonBatchCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.AggregateElavonBatchCase;

public static class ElavonBatchReducers
{

    [ReducerMethod]
    public static AggregateElavonBatchState ResetElavonBatchStateAction( AggregateElavonBatchState state,
        ResetAggregateElavonBatchStateAction action)
    {
        return state.ResetState();
    }

    [ReducerMethod]
    public static AggregateElavonBatchState UpdateElavonBatchFilterAction( AggregateElavonBatchState state, UpdateAggregateElavonBatchFilterAction action)
    {
        // The batches and selection are kept. A null filter is turned into the constructor's
        // month-to-date default.
        return new AggregateElavonBatchState(state.Batches, state.SelectedBatch, action.BatchFilter);
    }

    [ReducerMethod]
    public static AggregateElavonBatchState UpdateElavonBatchesAction( AggregateElavonBatchState state, UpdateAggregateElavonBatchesAction action)
    {
        // The selection is not checked against the new list. It stays set even if that batch is no
        // longer in the list.
        return new AggregateElavonBatchState(action.Batches, state.SelectedBatch, state.BatchFilter);
    }

    [ReducerMethod]
    public static AggregateElavonBatchState SelectElavonBatchAction( AggregateElavonBatchState state, SelectAggregateElavonBatchAction action)
    {
        // The list entry whose PublicId matches the chosen batch is swapped for the action's
        // instance, so the list and the selection refer to the same object.
        return new AggregateElavonBatchState(
            state.Batches.Replace(x=>x.PublicId == action.Batch?.PublicId, action.Batch),
            action.Batch,
            state.BatchFilter);
    }

    [ReducerMethod]
    public static AggregateElavonBatchState UpdateElavonBatchAction( AggregateElavonBatchState state, UpdateAggregateElavonBatchAction action)
    {
        var batches = state.Batches.Replace(x=>x.PublicId == action.Batch.PublicId, action.Batch);
        // The selection changes only when it has the same PublicId as the updated batch. An
        // unrelated or null selection stays as it was.
        var selectedBatch = state.SelectedBatch?.PublicId == action.Batch.PublicId ? action.Batch : state.SelectedBatch;

        return new AggregateElavonBatchState(batches, selectedBatch, state.BatchFilter);
    }
}
