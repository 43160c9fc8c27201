/*
 * Filter lists for a chargeback breakdown query, set to empty so that callers can add to them
 * without null checks.
 */
using System;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Merchant.Analytics.ChargebackResolutionBreakdown;

public class ChargebackResolutionBreakdownRequest
{
    public List<Guid?> BusinessPIds { get; set; } = new List<Guid?>();

    public List<string> MerchantIds { get; set; } = new List<string>();
}
