using System;

namespace PRIVETEC.Shared.Merchant.StoredCards;

/// <summary>
/// QueryStoredCardsRequest - Represents a request to query stored cards.
/// </summary>
public class QueryStoredCardsRequest
{
    /// <summary>
    /// Gets or sets the public identifier of the business.
    /// </summary>
    public Guid? BusinessPId { get; set; }

    /// <summary>
    /// Gets or sets the public identifier of the customer.
    /// </summary>
    public Guid? CustomerPId { get; set; }

    /// <summary>
    /// Gets or sets the public identifier of the terminal.
    /// </summary>
    public Guid? TerminalPId { get; set; }
}
