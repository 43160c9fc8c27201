/*
 * One merchant discount line per MID and category. BillingStatementModel sums only Charge, which
 * is stored as set and not worked out here from rate, fee or volume.
 */
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.Models.Billing;

public class MerchantDiscountChargeModel
{
    public string MID { get; set; }
    public MerchantDiscountCategory? Category { get; set; }
    public decimal DiscountRate { get; set; } = decimal.Zero;
    public decimal DiscountFee { get; set; } = decimal.Zero;
    public decimal Volume { get; set; } = decimal.Zero;
    public int Transactions { get; set; } = 0;
    public decimal Minimum { get; set; } = decimal.Zero;
    public decimal Charge { get; set; } = decimal.Zero;
}
