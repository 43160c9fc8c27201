/*
 * Action that carries a whole list of stored cards for the customer state.
 */
using PRIVETEC.Shared.Merchant.StoredCards;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.StoredCards;

public record UpdateCustomerStoredCardsAction(List<StoredCard> StoredCards);
