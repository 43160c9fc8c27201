/*
 * Merchant minimum line whose Charge adds to the merchant subtotal rather than acting as a floor.
 */
namespace PRIVETEC.Shared.Models.Billing;

public class MerchantMinimumChargeModel
{
    public string MID { get; set; }
    public bool MinimumMet { get; set; }
    public decimal Minimum { get; set; } = decimal.Zero;
    public decimal Charge { get; set; } = decimal.Zero;
}
