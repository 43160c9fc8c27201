/*
 * Merchant fee kinds, Monthly and Purchase, with display labels.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum MerchantFeeType
{
    [Description("Monthly")]
    Monthly,
    
    [Description("Purchase")]
    Purchase
}
