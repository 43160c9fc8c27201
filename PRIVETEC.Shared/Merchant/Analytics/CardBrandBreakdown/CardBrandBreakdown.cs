/*
 * Groups card-brand totals into a single list.
 */
using System.Collections.Generic;

namespace PRIVETEC.Shared.Merchant.Analytics.CardBrandBreakdown;

public record CardBrandBreakdown(
    List<CardBrandBreakdownItem> Items
);
