/*
 * Billing statement states with display labels; Draft is 0 and so the default.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum BillingStatementStatus
{
    [Description("Draft")]
    Draft,
    
    [Description("Processing")]
    Processing,
    
    [Description("Finalized")]
    Finalized
}
