/*
 * Fluxor runs these reducers by action type. Each one returns a new BusinessState from the old
 * filter, list and selection, and swaps in only what the action supplies. Select and update match
 * on PublicId so that a business in the list and the selected business stay the same object.
 */
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;

public static class BusinessReducers
{
    [ReducerMethod]
    public static BusinessState ResetBusinessStateAction(BusinessState state, ResetBusinessStateAction action)
    {
        // This constructs the default state directly, which gives the same result as
        // BusinessState.ResetState.
        return new BusinessState();
    }

    [ReducerMethod]
    public static BusinessState UpdateBusinessFilterAction(BusinessState state, UpdateBusinessFilterAction action)
    {
        return new BusinessState(action.Filter, state.Businesses, state.SelectedBusiness);
    }

    [ReducerMethod]
    public static BusinessState UpdateBusinessesAction(BusinessState state, UpdateBusinessesAction action)
    {
        return new BusinessState(state.Filter, action.Businesses, state.SelectedBusiness);
    }

    [ReducerMethod]
    public static BusinessState SelectBusinessAction(BusinessState state, SelectBusinessAction action)
    {
        // The chosen business is also written back into the list entry with the same PublicId.
        // When Business is null, the predicate compares each PublicId with null.
        return new BusinessState(state.Filter, state.Businesses.Replace(x => x.PublicId == action.Business?.PublicId, action.Business), action.Business);
    }

    [ReducerMethod]
    public static BusinessState UpdateBusinessAction(BusinessState state, UpdateBusinessAction action)
    {
        // The selection follows the update only when the PublicIds are equal. Two nulls count as
        // equal, so a null business replaces a null selection.
        return new BusinessState(state.Filter, state.Businesses.Replace(x => x.PublicId == action.Business?.PublicId, action.Business), state.SelectedBusiness?.PublicId == action.Business?.PublicId ? action.Business : state.SelectedBusiness);
    }
}
