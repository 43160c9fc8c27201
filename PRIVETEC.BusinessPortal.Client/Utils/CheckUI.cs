/*
 * Turns Check payroll data into display values for the portal: enum statuses become MudBlazor chip
 * colors, and benefit and deduction records become short currency or percent strings. Any status
 * not listed, including a null payroll status, maps to Color.Default, and every string helper
 * returns null for a null record.
 */
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Utils;

public static class CheckUI
{
    #region Chip
    public static Color GetOnboardStatusColor(CheckOnboardStatus status) => status switch
    {
        CheckOnboardStatus.Blocking => Color.Error,
        CheckOnboardStatus.NeedsAttention => Color.Warning,
        CheckOnboardStatus.Completed => Color.Success,
        _ => Color.Default
    };

    public static Color GetImplementationStatusColor(CheckImplementationStatus status) => status switch
    {
        CheckImplementationStatus.NeedsAttention => Color.Warning,
        CheckImplementationStatus.InReview => Color.Info,
        CheckImplementationStatus.Completed => Color.Success,
        _ => Color.Default,
    };

    public static Color GetStepStatusColor(StepStatus status) => status switch
    {
        StepStatus.NotStarted => Color.Default,
        StepStatus.InProgress => Color.Info,
        StepStatus.Completed => Color.Success,
        StepStatus.Failed => Color.Error,
        _ => Color.Default
    };

    /// <summary>
    /// Processing shares Color.Default with null and unknown values, so those cases look the same
    /// on a chip.
    /// </summary>
    public static Color GetPayrollStatusColor(CheckPayrollStatus? status) => status switch
    {
        CheckPayrollStatus.Processing => Color.Default,
        CheckPayrollStatus.Pending => Color.Warning,
        CheckPayrollStatus.Paid => Color.Success,
        CheckPayrollStatus.Void => Color.Error,
        _ => Color.Default,
    };
    #endregion

    #region Check String Values
    /// <summary>
    /// Both contribution helpers prefer a positive amount over the percent: amount 25 gives
    /// "$25.00" under a US culture, while amount 0 or null with a set percent gives that percent
    /// followed by %; "C" formats with the current culture.
    /// </summary>
    public static string GetBenefitEmployeeContribution(CheckBenefit benefit)
    {
        if(benefit is null)
            return null;

        if (benefit.EmployeeContributionAmount is not null && benefit.EmployeeContributionAmount > 0)
            return benefit.EmployeeContributionAmount?.ToString("C");
        if (benefit.EmployeeContributionPercent is not null)
            return $"{benefit.EmployeeContributionPercent}%";
        return "No contribution";
    }

    public static string GetBenefitCompanyContribution(CheckBenefit benefit)
    {
        if (benefit is null)
            return null;

        if(benefit.CompanyContributionAmount is not null && benefit.CompanyContributionAmount > 0)
            return benefit.CompanyContributionAmount?.ToString("C");
        if (benefit.CompanyContributionPercent is not null)
            return $"{benefit.CompanyContributionPercent}%";
        return "No contribution";
    }

    /// <summary>
    /// Miscellaneous deductions follow the same amount-then-percent order as benefits; a
    /// Miscellaneous deduction with neither value falls past the child support check and returns
    /// the empty string.
    /// </summary>
    public static string GetDeductionAmountOrPercent(CheckDeduction deduction)
    {
        if (deduction is null)
        {
            return null;
        }
            

        if (deduction.Type is CheckDeductionType.Miscellaneous)
        {
            if( deduction.Miscellaneous.Amount is not null && deduction.Miscellaneous.Amount > 0 )
                return deduction.Miscellaneous.Amount?.ToString("C");

            if (deduction.Miscellaneous.Percent is not null)
                return $"{deduction.Miscellaneous.Percent}%";
        }

        // A null child support amount yields null through the conditional access, not the empty
        // string.
        if(deduction.Type is CheckDeductionType.ChildSupport)
            return deduction.ChildSupport.Amount?.ToString("C");

        return "";
    }

    /// <summary>
    /// Returns the Miscellaneous total as currency, or for child support the maximum percent with a
    /// % suffix; other types, or a Miscellaneous deduction with no total, give the empty string.
    /// </summary>
    public static string GetDeductionTotal(CheckDeduction deduction)
    {
        if (deduction is null)
            return null;

        if (deduction.Type is CheckDeductionType.Miscellaneous)
        {
            if (deduction.Miscellaneous.TotalAmount is not null)
                return deduction.Miscellaneous.TotalAmount?.ToString("C");
        }

        if (deduction.Type is CheckDeductionType.ChildSupport)
            return $"{deduction.ChildSupport.MaxPercent}%";

        return "";
    }
    #endregion
}
