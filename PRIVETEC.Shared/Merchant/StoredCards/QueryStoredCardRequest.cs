using System;

namespace PRIVETEC.Shared.Merchant.StoredCards;

/// <summary>
/// QueryStoredCardRequest - Represents a request to query a stored card.
/// </summary>
public class QueryStoredCardRequest
{
    /// <summary>
    /// Gets or sets the public identifier of the stored card.
    /// </summary>
    public Guid? StoredCardPId { get; set; }

    /// <summary>
    /// Gets or sets the public identifier of the business.
    /// </summary>
    public Guid? BusinessPId { get; set; }
}
