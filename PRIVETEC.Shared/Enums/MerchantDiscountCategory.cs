/*
 * Discount rate categories with labels: Standard 0, Amex 1, International 2.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum MerchantDiscountCategory
{
    [Description("Standard")]
    Standard,
    
    [Description("Amex")]
    Amex,
    
    [Description("International")]
    International
}
