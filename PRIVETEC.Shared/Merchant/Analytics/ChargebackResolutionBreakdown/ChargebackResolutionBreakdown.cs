/*
 * Holds chargeback and reversal totals and counts, with a net figure worked out from them.
 */
namespace PRIVETEC.Shared.Merchant.Analytics.ChargebackResolutionBreakdown;

public record ChargebackResolutionBreakdown(
    decimal ChargebackAmount,
    decimal ReversalAmount,
    int Chargebacks,
    int Reversals
)
{
    /// <summary>
    /// Adds the two amounts as stored, and recomputes on each read: 150 + (-50) gives 100.
    /// </summary>
    public decimal NetChargebacks => ChargebackAmount + ReversalAmount;
}
