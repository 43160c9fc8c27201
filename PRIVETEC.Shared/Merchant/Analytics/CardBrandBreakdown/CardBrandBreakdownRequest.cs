/*
 * Filter lists for a card-brand breakdown query, set to empty so they are never null.
 */
using System;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Merchant.Analytics.CardBrandBreakdown;

public class CardBrandBreakdownRequest
{
    /// <summary>
    /// The element type allows null entries.
    /// </summary>
    public List<Guid?> BusinessPIds { get; set; } = new List<Guid?>();

    public List<string> MerchantIds { get; set; } = new List<string>();
}
