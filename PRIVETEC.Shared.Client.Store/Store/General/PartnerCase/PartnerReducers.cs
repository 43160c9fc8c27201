/*
 * Fluxor reducers producing a new PartnerState for each partner action rather than mutating the
 * old one; list edits use the Replace extension keyed on PublicId.
 */
using PRIVETEC.Shared.Client.Store.Store.General.PartnerCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.General.PartnerCase;

public static class PartnerReducers
{
    [ReducerMethod]
    public static PartnerState ResetPartnerStateAction(PartnerState state, ResetPartnerStateAction action)
    {
        return state.ResetState();
    }

    [ReducerMethod]
    public static PartnerState UpdatePartnersAction(PartnerState state, UpdatePartnersAction action)
    {
        // The current selection survives even when the new list lacks its PublicId.
        return new PartnerState(action.Partners, state.SelectedPartner);
    }

    [ReducerMethod]
    public static PartnerState SelectPartnerAction(PartnerState state, SelectPartnerAction action)
    {
        return new PartnerState(state.Partners
                .Replace(x => x.PublicId == action.Partner?.PublicId, action.Partner)
            , action.Partner);
    }

    [ReducerMethod]
    public static PartnerState UpdatePartnerAction(PartnerState state, UpdatePartnerAction action)
    {
        var partners = state.Partners
            .Replace(x => x.PublicId == action.Partner?.PublicId, action.Partner);

        // Selection follows only a PublicId match: with A selected, updating B keeps A, while
        // updating A selects the new A.
        return new PartnerState(partners
            , state.SelectedPartner?.PublicId == action.Partner?.PublicId ? action.Partner : state.SelectedPartner);
    }
}
