/*
 * Product lines, Payroll at 0 and Merchant at 1, with display labels.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum Product
{
    [Description("Payroll")]
    Payroll,
    
    [Description("Merchant")]
    Merchant
}
