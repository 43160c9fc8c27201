/*
 * Payroll onboarding steps, numbered by declaration order from 0 (NotStarted) to 9 (Completed),
 * each with display text. CompanyOnboard shows as Company Tax Details, so member names and labels
 * do not always match.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum CheckOnboardingStep
{
    [Description("Not Started")]
    NotStarted,
    
    [Description("Payroll Questionnaire")]
    Questionnaire,
    
    [Description("Company Information")]
    CompanyInfo,

    [Description("Workplace(s)")]
    Workplaces,
    
    [Description("Pay Schedule(s)")]
    PaySchedules,

    [Description("Create Employee(s)")]
    Employees,
    
    [Description("Create Contractor(s)")]
    Contractors,
    
    [Description("Company Tax Details")]
    CompanyOnboard,
    
    [Description("Pricing Agreement")]
    PricingAgreement,

    [Description("Completed")]
    Completed
}
