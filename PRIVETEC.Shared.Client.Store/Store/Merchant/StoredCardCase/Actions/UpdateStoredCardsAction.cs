/*
 * Action carrying the full stored-card list that replaces the one held in state.
 */
using PRIVETEC.Shared.Merchant.StoredCards;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.StoredCardCase.Actions
{
    public record UpdateStoredCardsAction(List<StoredCard> StoredCards);
}
