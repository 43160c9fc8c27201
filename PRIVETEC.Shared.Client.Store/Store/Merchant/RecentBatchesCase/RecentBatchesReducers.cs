/*
 * Fluxor reducers for the recent-batches feature: a reset returns a fresh initial state, and a
 * batch update returns a new instance holding the incoming list and the current request.
 */
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.RecentBatchesCase
{
    public static class RecentBatchesReducers
    {
        [ReducerMethod]
        public static RecentBatchesState ResetRecentBatchesStateAction(
            RecentBatchesState state,
            Client.Store.Store.Merchant.RecentBatchesCase.Actions.ResetRecentBatchesStateAction action)
        {
            return state.ResetState();
        }

        [ReducerMethod]
        public static RecentBatchesState UpdateBatchesAction(
            RecentBatchesState state,
            Client.Store.Store.Merchant.RecentBatchesCase.Actions.UpdateBatchesAction action)
        {
            // The old instance is changed here too, so both instances end up sharing the action's
            // list.
            state.Batches = action.Batches;

            // Returns a new state instance, so that subscribers are told of the new batches.
            return new RecentBatchesState { Batches = state.Batches, BatchesRequest = state.BatchesRequest };
        }
    }
}
