/*
 * Wraps the stored-card endpoints as typed calls on the shared ApiService base. Each method sends
 * its request object through the inherited PostAsync with a fixed endpoint string and hands back
 * the HttpResult it receives. The class keeps no state of its own beyond the HttpClient given to
 * the base constructor. Lookups go by POST too, so Get and Query carry their filters in a request
 * body.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.StoredCards;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.StoredCards
{
    public class StoredCardService : ApiService, IStoredCardService
    {
        #region Constructor
        public StoredCardService(HttpClient httpClient) : base(httpClient)
        {
        }
        #endregion

        #region API Calls
        public async Task<HttpResult<StoredCard>> Add(CreateStoredCardRequest request)
        {
            return await PostAsync<CreateStoredCardRequest, StoredCard>("StoredCard/Add", request);
        }
        // ***********************************************************************
        public async Task<HttpResult<StoredCard>> Get(QueryStoredCardRequest request)
        {
            return await PostAsync<QueryStoredCardRequest, StoredCard>("StoredCard/Get", request);
        }
        // ***********************************************************************
        public async Task<HttpResult<List<StoredCard>>> Query(QueryStoredCardsRequest request)
        {
            return await PostAsync<QueryStoredCardsRequest, List<StoredCard>>("StoredCard/Query", request);
        }
        // ***********************************************************************
        public async Task<HttpResult<StoredCard>> Update(UpdateStoredCardRequest request)
        {
            return await PostAsync<UpdateStoredCardRequest, StoredCard>("StoredCard/Update", request);
        }
        // ***********************************************************************
        public async Task<HttpResult> Delete(DeleteStoredCardRequest request)
        {
            // Delete uses the PostAsync overload with one type argument, so its HttpResult carries
            // no card back.
            return await PostAsync<DeleteStoredCardRequest>("StoredCard/Delete", request);
        }
        #endregion
    }
}
