using PRIVETEC.Shared.Merchant.StoredCards;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.StoredCards;

/// <summary>
/// Stored card client service.
/// </summary>
public interface IStoredCardService
{
    /// <summary>
    /// Add stored card.
    /// </summary>
    /// <param name="request">Request object containing sale data.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult<StoredCard>> Add( CreateStoredCardRequest request );

    /// <summary>
    /// Query multiple storedCard.
    /// </summary>
    /// <param name="request">Request object containing parameter(s) for the retrieval.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult<StoredCard>> Get( QueryStoredCardRequest request );

    /// <summary>
    /// Query multiple storedCards.
    /// </summary>
    /// <param name="request">Request object containing filters for the retrieval.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult<List<StoredCard>>> Query( QueryStoredCardsRequest request );

    /// <summary>
    /// Update storedCard.
    /// </summary>
    /// <param name="request">Request object containing sale data.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult<StoredCard>> Update( UpdateStoredCardRequest request );

    /// <summary>
    /// Delete storedCard.
    /// </summary>
    /// <param name="request">Request object containing sale data.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult> Delete( DeleteStoredCardRequest request );

    /// <summary>
    /// Each route is this prefix plus the action, for example "StoredCard/Delete"; the constants
    /// must stay in step with the interface methods above.
    /// </summary>
    public static class Endpoints
    {
        /// <summary>
        /// Renaming this changes all five stored card routes at once, so it must keep matching the
        /// server controller.
        /// </summary>
        private const string CONTROLLER = "StoredCard";
        public const string ADD = CONTROLLER + "/Add";
        public const string GET = CONTROLLER + "/Get";
        /// <summary>
        /// Query returns a list while Get returns a single stored card.
        /// </summary>
        public const string QUERY = CONTROLLER + "/Query";
        public const string UPDATE = CONTROLLER + "/Update";
        public const string DELETE = CONTROLLER + "/Delete";
    }
}
