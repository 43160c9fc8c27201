/*
 * Action that carries a stored-card query request to keep in the customer state.
 */
using PRIVETEC.Shared.Merchant.StoredCards;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.StoredCards;

public record UpdateCustomerStoredCardsRequestAction(QueryStoredCardsRequest Request);
