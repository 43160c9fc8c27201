/*
 * Fluxor reducers for the stored-card part of CustomerState, driven by customer-scoped stored-card
 * actions. The request, list and selection reducers store the action's value on the incoming state
 * and return Copy(). The single-card update replaces the list entry with the same PublicId and
 * refreshes the selection only when it is that card.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.StoredCards;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Reducers;

public static class StoredCardReducers
{
    [ReducerMethod]
    public static CustomerState UpdateStoredCardsRequestAction(
        CustomerState state,
        UpdateCustomerStoredCardsRequestAction action
    )
    {
        // Only the query request is stored; the loaded StoredCards list stays unchanged.
        state.QueryStoredCardsRequest = action.Request;
        return state.Copy();
    }
    [ReducerMethod]
    public static CustomerState UpdateStoredCardsAction(
        CustomerState state,
        UpdateCustomerStoredCardsAction action
    )
    {
        // The action's list reference replaces the whole loaded list.
        state.StoredCards = action.StoredCards;
        return state.Copy();
    }
    [ReducerMethod]
    public static CustomerState SelectStoredCardAction(
        CustomerState state,
        SelectCustomerStoredCardAction action
    )
    {
        // A null card in the action clears the selection.
        state.SelectedStoredCard = action.StoredCard;
        return state.Copy();
    }
    [ReducerMethod]
    public static CustomerState UpdateStoredCardAction(
        CustomerState state,
        UpdateCustomerStoredCardAction action
    )
    {
        // Cards are matched on PublicId through the shared Replace extension. With no card
        // selected, the comparison below has null on its left side and leaves the selection null
        // unless the incoming PublicId is null.
        state.StoredCards.Replace(
            x => x.PublicId == action.StoredCard.PublicId,
            action.StoredCard
        );
        // Also update the currently selected stored card if it matches the stored card to be updated
        // Do not update the currently selected stored card if they points to other stored cards
        state.SelectedStoredCard =
            state.SelectedStoredCard?.PublicId == action.StoredCard.PublicId
                ? action.StoredCard
                : state.SelectedStoredCard;
        return state.Copy();
    }
}
