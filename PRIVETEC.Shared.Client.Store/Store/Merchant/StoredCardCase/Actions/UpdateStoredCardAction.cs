/*
 * Action carrying one changed stored card to merge into the list and the selection.
 */
using PRIVETEC.Shared.Merchant.StoredCards;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.StoredCardCase.Actions
{
    public record UpdateStoredCardAction(StoredCard StoredCard);
}
