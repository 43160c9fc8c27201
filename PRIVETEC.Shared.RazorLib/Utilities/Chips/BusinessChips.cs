/*
 * Maps business status and the payroll and merchant onboarding steps to MudBlazor colors through
 * static switch expressions that keep no state; any value not listed, including null, falls to the
 * final default arm.
 */
using MudBlazor;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Garridex;

namespace PRIVETEC.Shared.RazorLib.Utilities.Chips;

public class BusinessChips
{
    public static Color Status(BusinessStatus? status)
    {
        return status switch
        {
            BusinessStatus.Active => Color.Success,
            BusinessStatus.Deactivated_Closed => Color.Error,
            BusinessStatus.Deactivated_Fraud => Color.Error,
            _ => Color.Default
        };
    }

    /// <summary>
    /// Null does not match NotStarted, so a missing step gets Warning, the same color as every step
    /// between NotStarted and Completed.
    /// </summary>
    public static Color PayrollOnboardingStep(CheckOnboardingStep? status)
    {
        return status switch
        {
            CheckOnboardingStep.NotStarted => Color.Default,
            CheckOnboardingStep.Completed => Color.Success,
            _ => Color.Warning
        };
    }

    /// <summary>
    /// Like the payroll step mapping, null and any intermediate merchant status both give Warning.
    /// </summary>
    public static Color MerchantOnboardingStep(MerchantOnboardingStatus? status)
    {
        return status switch
        {
            MerchantOnboardingStatus.NotStarted => Color.Default,
            MerchantOnboardingStatus.Completed => Color.Success,
            _ => Color.Warning
        };
    }
}
