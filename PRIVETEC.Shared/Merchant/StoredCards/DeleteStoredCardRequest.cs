using System;
namespace PRIVETEC.Shared.Merchant.StoredCards;

/// <summary>
/// DeleteStoredCardRequest - Represents the request data for deleting a stored card.
/// </summary>
public record DeleteStoredCardRequest(
    Guid? StoredCardPId,
    Guid? TerminalPId);
