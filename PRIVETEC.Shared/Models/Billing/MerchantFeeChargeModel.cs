/*
 * One merchant fee line. Only Charge is summed by BillingStatementModel, and nothing here derives
 * it from Fee, Discount or Units.
 */
namespace PRIVETEC.Shared.Models.Billing;

public class MerchantFeeChargeModel
{
    public string MID { get; set; }
    public string Category { get; set; }
    public string Description { get; set; }
    public decimal Fee { get; set; } = decimal.Zero;
    public decimal Discount { get; set; } = decimal.Zero;
    public int Units { get; set; } = 0;
    public decimal Charge { get; set; } = decimal.Zero;
}
