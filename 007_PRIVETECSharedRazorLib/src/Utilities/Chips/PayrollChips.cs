using PRIVETEC.Shared.Enums.Check;
using MudBlazor;
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.RazorLib.Utilities.Chips;

/// <summary>
/// Chip colours for payroll states. Null or unlisted values give Default unless a discard arm says
/// otherwise.
/// </summary>
public static class PayrollChips
{
    public static Color OnboardStatus(CheckOnboardStatus? status)
    {
        return status switch
        {
            CheckOnboardStatus.Finished => Color.Error,
            CheckOnboardStatus.Skipped => Color.Warning,
            CheckOnboardStatus.Pending => Color.Success,
            _ => Color.Default
        };
    }
    
    public static Color ImplementationStatus(CheckImplementationStatus? status)
    {
        return status switch
        {
            CheckImplementationStatus.Pending => Color.Warning,
            CheckImplementationStatus.Scheduled => Color.Info,
            CheckImplementationStatus.Completed => Color.Success,
            _ => Color.Default
        };
    }

    /// <summary>
    /// Every listed KYB status maps to Warning. Only null or an unlisted value gives Default.
    /// </summary>
    public static Color KybStatus(CheckKYBStatus? status)
    {
        return status switch
        {
            CheckKYBStatus.Pending => Color.Warning,
            CheckKYBStatus.Failed => Color.Warning,
            CheckKYBStatus.InProgress => Color.Warning,
            CheckKYBStatus.Pass => Color.Warning,
            CheckKYBStatus.Exception => Color.Warning,
            _ => Color.Default
        };
    }

    public static Color PayrollStatus(CheckPayrollStatus? status)
    {
        // Draft shares Default with null, and Canceled shares Error with Failed.
        return status switch
        {
            CheckPayrollStatus.Draft => Color.Default,
            CheckPayrollStatus.Finalize => Color.Warning,
            CheckPayrollStatus.Completed => Color.Info,
            CheckPayrollStatus.Funded => Color.Success,
            CheckPayrollStatus.Canceled => Color.Error,
            CheckPayrollStatus.Failed => Color.Error,
            _ => Color.Default
        };
    }

    public static Color BenefitPeriod(CheckBenefitPeriod? status)
    {
        // Only PerPayroll is highlighted. Every other period shows Default.
        return status switch
        {
            CheckBenefitPeriod.PerPayroll => Color.Info,
            _ => Color.Default
        };
    }
}
