/*
 * Action that carries one stored card to become the customer's selected card.
 */
using PRIVETEC.Shared.Merchant.StoredCards;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.StoredCards;

public record SelectCustomerStoredCardAction(StoredCard StoredCard);
