/*
 * Fluxor reducers that build a new CorporationState for each corporation action instead of
 * mutating the old one; list changes go through the Replace extension keyed on PublicId.
 */
using PRIVETEC.Shared.Client.Store.Store.General.CorporationCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.General.CorporationCase;

public static class CorporationReducers
{
    [ReducerMethod]
    public static CorporationState ResetCorporationStateAction(CorporationState state, ResetCorporationStateAction action)
    {
        return state.ResetState();
    }

    [ReducerMethod]
    public static CorporationState UpdateCorporationsAction(CorporationState state, UpdateCorporationsAction action)
    {
        // The selection is kept even if the new list holds no entry with its PublicId.
        return new CorporationState(action.Corporations, state.SelectedCorporation);
    }

    [ReducerMethod]
    public static CorporationState SelectCorporationAction(CorporationState state, SelectCorporationAction action)
    {
        return new CorporationState(state.Corporations
                .Replace(x => x.PublicId == action.Corporation?.PublicId, action.Corporation)
            , action.Corporation);
    }
    [ReducerMethod]
    public static CorporationState UpdateCorporationAction(CorporationState state, UpdateCorporationAction action)
    {
        var corporations = state.Corporations
            .Replace(x => x.PublicId == action.Corporation?.PublicId, action.Corporation);

        // Selection follows only a PublicId match: with A selected, updating B keeps A, while
        // updating A selects the new A.
        return new CorporationState(corporations
            , state.SelectedCorporation?.PublicId == action.Corporation?.PublicId ? action.Corporation : state.SelectedCorporation);
    }
}
