/*
 * Merchant onboarding states with labels, valued from 0 (NotStarted) to 5 (Completed).
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum MerchantOnboardingStatus
{
    [Description("Not Started")]
    NotStarted,
    
    [Description("Incomplete")]
    Incomplete,
    
    [Description("Awaiting Approval")]
    AwaitingApproval,
    
    [Description("Awaiting Activation")]
    AwaitingActivation,
    
    /// <summary>
    /// PricingAgreement is 4, which places it after AwaitingActivation (3) and before Completed
    /// (5).
    /// </summary>
    [Description("Pricing Agreement")]
    PricingAgreement,

    [Description("Completed")]
    Completed,
}
