/*
 * Converts the payroll provider's nullable status enums into MudBlazor colors for onboarding,
 * implementation, KYB, payroll runs and benefit periods. Each method is a static switch over one
 * enum. Null reaches the catch-all arm, which gives Default everywhere except BenefitPeriod. That
 * method highlights null with Info and shows every set period as Default.
 */
using PRIVETEC.Shared.Enums.Check;
using MudBlazor;
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.RazorLib.Utilities.Chips;

public static class PayrollChips
{
    /// <summary>
    /// Null or an unlisted onboard status gives Default, so it looks the same as a status that has
    /// not been reported.
    /// </summary>
    public static Color OnboardStatus(CheckOnboardStatus? status)
    {
        return status switch
        {
            CheckOnboardStatus.Blocking => Color.Error,
            CheckOnboardStatus.NeedsAttention => Color.Warning,
            CheckOnboardStatus.Completed => Color.Success,
            _ => Color.Default
        };
    }
    
    /// <summary>
    /// Only NeedsAttention, InReview and Completed get a color, and every other value shows
    /// Default.
    /// </summary>
    public static Color ImplementationStatus(CheckImplementationStatus? status)
    {
        return status switch
        {
            CheckImplementationStatus.NeedsAttention => Color.Warning,
            CheckImplementationStatus.InReview => Color.Info,
            CheckImplementationStatus.Completed => Color.Success,
            _ => Color.Default
        };
    }

    /// <summary>
    /// Every listed KYB status, the approved ones included, gives Warning. Only null or an unlisted
    /// value yields Default, so the color does not tell denied apart from approved.
    /// </summary>
    public static Color KybStatus(CheckKYBStatus? status)
    {
        return status switch
        {
            CheckKYBStatus.NotInitiated => Color.Warning,
            CheckKYBStatus.Denied => Color.Warning,
            CheckKYBStatus.InReview => Color.Warning,
            CheckKYBStatus.FourDayApproved => Color.Warning,
            CheckKYBStatus.TwoDayApproved => Color.Warning,
            _ => Color.Default
        };
    }

    public static Color PayrollStatus(CheckPayrollStatus? status)
    {
        // Draft shares Default with null, and Void shares Error with Failed.
        return status switch
        {
            CheckPayrollStatus.Draft => Color.Default,
            CheckPayrollStatus.Pending => Color.Warning,
            CheckPayrollStatus.Processing => Color.Info,
            CheckPayrollStatus.Paid => Color.Success,
            CheckPayrollStatus.Void => Color.Error,
            CheckPayrollStatus.Failed => Color.Error,
            _ => Color.Default
        };
    }

    public static Color BenefitPeriod(CheckBenefitPeriod? status)
    {
        // Only a per-payroll benefit (no period set) is highlighted. Every other period shows Default.
        return status switch
        {
            null => Color.Info,
            _ => Color.Default
        };
    }
}
