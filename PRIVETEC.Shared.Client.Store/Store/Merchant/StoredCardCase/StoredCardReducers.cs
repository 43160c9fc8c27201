/*
 * Fluxor reducers for the stored-card feature: a reset returns a fresh initial state, a list
 * update stores the incoming cards, and a single update puts the card into the list and the
 * selection wherever PublicId matches. Both updates change the current instance and then return a
 * shallow copy.
 */
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.StoredCardCase
{
    public static class StoredCardReducers
    {
        [ReducerMethod]
        public static StoredCardState ResetStoredCardStateAction(
            StoredCardState state,
            Client.Store.Store.Merchant.StoredCardCase.Actions.ResetStoredCardStateAction action)
        {
            return state.ResetState();
        }

        [ReducerMethod]
        public static StoredCardState UpdateStoredCardsAction(
            StoredCardState state,
            Client.Store.Store.Merchant.StoredCardCase.Actions.UpdateStoredCardsAction action)
        {
            state.StoredCards = action.StoredCards;

            return state.Copy();
        }

        [ReducerMethod]
        public static StoredCardState UpdateStoredCardAction(
            StoredCardState state,
            Client.Store.Store.Merchant.StoredCardCase.Actions.UpdateStoredCardAction action)
        {
            // StoredCards is null until a list update has run.
            state.StoredCards.Replace(x => x.PublicId == action.StoredCard.PublicId, action.StoredCard);

            // An unselected state stays unselected, since the null from the null-conditional never
            // equals a set PublicId.
            state.SelectedStoredCard = state.SelectedStoredCard?.PublicId == action.StoredCard.PublicId ? action.StoredCard : state.SelectedStoredCard;

            return state.Copy();
        }
    }
}
