/*
 * Fluxor feature that doubles as its own state for stored cards, holding the loaded cards, the
 * query for fetching them and the selected card, with the list and the selection starting null.
 */
using PRIVETEC.Shared.Merchant.StoredCards;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.StoredCardCase
{
    public class StoredCardState : Feature<StoredCardState>
    {
        public List<StoredCard> StoredCards { get; set; }
        public QueryStoredCardsRequest QueryStoredCardsRequest { get; set; } = new QueryStoredCardsRequest();
        public StoredCard SelectedStoredCard { get; set; }

        public override string GetName() => "Stored Cards State";
        protected override StoredCardState GetInitialState() => new StoredCardState();

        public StoredCardState ResetState()
        {
            return GetInitialState();
        }

        /// <summary>
        /// Shallow copy sharing the query, selection and list objects; the reducers return it so
        /// the state reference changes.
        /// </summary>
        public StoredCardState Copy()
        {
            return new StoredCardState
            {
                QueryStoredCardsRequest = QueryStoredCardsRequest,
                SelectedStoredCard = SelectedStoredCard,
                StoredCards = StoredCards
            };
        }
    }
}
