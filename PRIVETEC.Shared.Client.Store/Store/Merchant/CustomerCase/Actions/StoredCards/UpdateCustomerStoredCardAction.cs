/*
 * Action that carries a single stored card to update in the customer state.
 */
using PRIVETEC.Shared.Merchant.StoredCards;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.StoredCards;

public record UpdateCustomerStoredCardAction(StoredCard StoredCard);
