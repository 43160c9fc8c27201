/*
 * Merchant application states with display labels, valued from 0 (NotSubmitted) to 6 (Declined).
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum MerchantApplicationStatus
{
    [Description("Not Submitted")]
    NotSubmitted,
    
    [Description("Documents Created")]
    DocumentsCreated,

    [Description("Documents Signed")]
    DocumentsSigned,

    [Description("Awaiting Approval")]
    AwaitingApproval,
    
    [Description("Awaiting Activation")]
    AwaitingActivation,
    
    [Description("Completed")]
    Completed,
    
    /// <summary>
    /// Declined is 6, above Completed at 5, so a numeric test of "greater than or equal to
    /// Completed" also matches Declined.
    /// </summary>
    [Description("Declined")]
    Declined
}
