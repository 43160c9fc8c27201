/*
 * Extension methods on EmployeeWageDetails that put a pay rate on a comparable footing and decide
 * which FLSA exemption warning to show. AdjustedRate returns hourly and piece rates unchanged but
 * scales salary rates to a yearly amount through AnnualizeSalary. The two warning checks flag
 * exempt status on non-salary pay and non-exempt status on salary pay.
 */
namespace PRIVETEC.Shared.Payroll.Wage.Employee;

public static class EmployeeWageDtoExtensions
{
    public static decimal? AdjustedRate(this EmployeeWageDetails wageDetails)
    {

        // Null details or a null period give a null wage type, which falls to the default case and
        // returns null.
        var wageType = wageDetails?.WagePeriod?.WageType();
        switch (wageType)
        {
            case WageType.Hourly:
            case WageType.Piece:
                return wageDetails?.PayRate;

            case WageType.Salary:
                // Reaching Salary means details and period were non-null, so the null-forgiving
                // access holds.
                return AnnualizeSalary(wageDetails!.WagePeriod, wageDetails.PayRate);

            default:
                return wageDetails?.PayRate;
        }
    }

    private static decimal? AnnualizeSalary(WagePeriod? wagePeriod, decimal? salary)
    {
        const int WeeksPerYear = 52;
        const int WorkDaysPerWeek = 5;
        const int BiweeklyPeriodsPerYear = 26;
        const int SemimonthlyPeriodsPerYear = 24;
        const int MonthlyPeriodsPerYear = 12;
        const int QuarterlyPeriodsPerYear = 4;

        if (!salary.HasValue)
            return salary;

        // A Biweekly rate of 2,000 becomes 2,000 × 26 = 52,000; unmatched periods pass through
        // unscaled.
        return wagePeriod switch
        {
            WagePeriod.Daily => salary * WeeksPerYear * WorkDaysPerWeek,
            WagePeriod.Weekly => salary * WeeksPerYear,
            WagePeriod.Biweekly => salary * BiweeklyPeriodsPerYear,
            WagePeriod.Semimonthly => salary * SemimonthlyPeriodsPerYear,
            WagePeriod.Monthly => salary * MonthlyPeriodsPerYear,
            WagePeriod.Quarterly => salary * QuarterlyPeriodsPerYear,
            WagePeriod.Annually => salary,
            _ => salary
        };
    }

    public static bool ShowExemptionWarning(this EmployeeWageDetails wageDetails)
    {
        // A missing period gives no wage type, so no warning is shown.
        return wageDetails.WagePeriod?.WageType() is { } wageType && wageType != WageType.Salary &&
               wageDetails.FlsaOvertimeExemptionStatus == FlsaOvertimeExemptionStatus.Exempt;
    }

    public static bool ShowNotExemptionWarning(this EmployeeWageDetails wageDetails)
    {
        return wageDetails.WagePeriod?.WageType() == WageType.Salary &&
               wageDetails.FlsaOvertimeExemptionStatus == FlsaOvertimeExemptionStatus.NonExempt;
    }

}
