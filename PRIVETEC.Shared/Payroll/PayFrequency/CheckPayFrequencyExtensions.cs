/*
 * Maps a pay frequency to its standard hours per period and periods per year, and flags
 * frequencies whose timesheet period start may need adjusting.
 */
using PRIVETEC.Shared.Enums.Check;

namespace PRIVETEC.Shared.Payroll.PayFrequency;

public static class CheckPayFrequencyExtensions
{
    public static decimal? HoursInPayPeriod(this CheckPayFrequency payFrequency)
    {
        // Values come from a 2080-hour year: 2080 / 24 = 86.666… rounds to 86.67, and 2080 / 12 =
        // 173.33. Unlisted frequencies return null.
        return payFrequency switch
        {
            CheckPayFrequency.Weekly => 40m,
            CheckPayFrequency.Biweekly => 80m,
            CheckPayFrequency.Semimonthly => 86.67m,
            CheckPayFrequency.Monthly => 173.33m,
            CheckPayFrequency.Quarterly => 520m,
            CheckPayFrequency.Annually => 2080m,
            _ => (decimal?)null
        };
    }

    public static int AnnualPayPeriods(this CheckPayFrequency payFrequency)
    {
        // With no default arm, any value outside the six listed throws SwitchExpressionException.
        return payFrequency switch
        {
            CheckPayFrequency.Weekly => 52,
            CheckPayFrequency.Biweekly => 26,
            CheckPayFrequency.Semimonthly => 24,
            CheckPayFrequency.Monthly => 12,
            CheckPayFrequency.Quarterly => 4,
            CheckPayFrequency.Annually => 1
        };
    }

    public static bool MayNeedTimesheetPeriodStartAdjustment(this CheckPayFrequency payFrequency)
    {
        return payFrequency switch
        {
            CheckPayFrequency.Weekly => false,
            CheckPayFrequency.Biweekly => false,
            _ => true
        };
    }
}
