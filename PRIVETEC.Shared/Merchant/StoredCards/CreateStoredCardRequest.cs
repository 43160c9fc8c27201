namespace PRIVETEC.Shared.Merchant.StoredCards;

using System;
using Enums;

/// <summary>
/// CreateStoredCardRequest - Represents the request data for creating a stored card.
/// </summary>
public record CreateStoredCardRequest(
    Guid? TerminalPId,
    Guid? CustomerPId,
    string? Token,
    CardType? CardType);
