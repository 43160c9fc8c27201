/*
 * Models one business's billing statement for a month, holding merchant and payroll charge lines.
 * Every subtotal and the total are worked out from the lines' Charge values on each read. A null
 * charge list counts as zero.
 */
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Garridex.Billing;

namespace PRIVETEC.Shared.Models.Billing;

public class BillingStatementModel
{
    public Guid? PublicId { get; set; }
    public BusinessModel Business { get; set; }
    
    public BilledBy? BilledBy { get; set; }
    public BillingStatementStatus? Status { get; set; }
    public DateTime? BillingMonth { get; set; }

    public List<MerchantDiscountChargeModel> MerchantDiscountCharges { get; set; }
    public List<MerchantFeeChargeModel> MerchantFeeCharges { get; set; }
    public List<MerchantMinimumChargeModel> MerchantMinimumCharges { get; set; }
    
    public List<PayrollChargeModel> PayrollCharges { get; set; }
    public List<PayrollNextDayChargeModel> PayrollNextDayCharges { get; set; }
    public List<PayrollFeeChargeModel> PayrollFeeCharges { get; set; }
    public decimal? PayrollMinimum { get; set; }
    public decimal Credits { get; set; } = decimal.Zero;
    
    /// <summary>
    /// Credits are subtracted last, so merchant 100 plus payroll 50 minus credits 20 gives 130, and
    /// large credits can make it negative.
    /// </summary>
    public decimal Total => MerchantSubtotal + PayrollSubtotal - Credits;
    
    public decimal MerchantSubtotal => MerchantDiscountChargesSubtotal + MerchantFeeChargesSubtotal + MerchantMinimumChargesSubtotal;
    /// <summary>
    /// PayrollMinimum acts as a floor, not an addition. Charges summing to 45 with a minimum of 60
    /// give 60, and with a minimum of 40 give 45. A null minimum compares false, so the plain sum
    /// is used.
    /// </summary>
    public decimal PayrollSubtotal => PayrollMinimum > PayrollChargesSubtotal + PayrollFeeChargesSubtotal + PayrollNextDayChargesSubtotal ? PayrollMinimum.Value : PayrollChargesSubtotal + PayrollFeeChargesSubtotal + PayrollNextDayChargesSubtotal;
    
    public decimal MerchantDiscountChargesSubtotal => MerchantDiscountCharges?.Sum(x => x.Charge) ?? decimal.Zero;
    public decimal MerchantFeeChargesSubtotal => MerchantFeeCharges?.Sum(x => x.Charge) ?? decimal.Zero;
    public decimal PayrollChargesSubtotal => PayrollCharges?.Sum(x => x.Charge) ?? decimal.Zero;
    
    public decimal PayrollNextDayChargesSubtotal => PayrollNextDayCharges?.Sum(x => x.Charge) ?? decimal.Zero;
    public decimal PayrollFeeChargesSubtotal => PayrollFeeCharges?.Sum(x => x.Charge) ?? decimal.Zero;
    public decimal MerchantMinimumChargesSubtotal => MerchantMinimumCharges?.Sum(x => x.Charge) ?? decimal.Zero;
    
}
