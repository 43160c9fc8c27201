/*
 * Pay arithmetic: gross pay from an hourly rate and hours or from an annual salary and pay
 * frequency, the reverse conversions, and checks that group earning types. Frequencies map to pay
 * periods per year through two tables with the same values, one taking a nullable input; a null or
 * unlisted frequency counts as one period.
 */
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Earnings;

namespace PRIVETEC.Shared.Responses.Check;

public static class WageCalculator
{
    /// <summary>
    /// A null rate or null hours count as zero; e.g. 20 × 40 × 1.5 = 1200.
    /// </summary>
    public static decimal HourlyGross(decimal? rate, decimal? hours, decimal rateMultiplier = 1)
    {
        return rate.GetValueOrDefault() * hours.GetValueOrDefault() * rateMultiplier;
    }

    /// <summary>
    /// e.g. 52000 with Weekly gives 52000 / 52 = 1000.
    /// </summary>
    public static decimal SalaryGross(decimal? annualSalary, CheckPayFrequency? payFrequency)
    {
        return annualSalary.GetValueOrDefault() / GetFrequencyPeriods(payFrequency);
    }

    /// <summary>
    /// Unlike IsEarningTypeHourly this also counts Salaried as hourly.
    /// </summary>
    public static bool IsEarningCheckHourlyType(CheckEarningType? earningsType)
    {
        return earningsType is CheckEarningType.Salaried or CheckEarningType.Hourly
            or CheckEarningType.Overtime
            or CheckEarningType.DoubleOvertime
            or CheckEarningType.PaidHoliday
            or CheckEarningType.PTO
            or CheckEarningType.Sick;
    }

    /// <summary>
    /// Extension on the nullable type; null and Salaried both give false.
    /// </summary>
    public static bool IsEarningTypeHourly(this CheckEarningType? earningsType)
    {
        return earningsType is CheckEarningType.Hourly or CheckEarningType.Overtime
            or CheckEarningType.DoubleOvertime
            or CheckEarningType.PaidHoliday
            or CheckEarningType.PTO
            or CheckEarningType.Sick;
    }

    private static int GetFrequencyPeriods(CheckPayFrequency? payFrequency)
    {
        return payFrequency switch
        {
            CheckPayFrequency.Semimonthly => 24,
            CheckPayFrequency.Weekly => 52,
            CheckPayFrequency.Biweekly => 26,
            CheckPayFrequency.Monthly => 12,
            CheckPayFrequency.Quarterly => 4,
            CheckPayFrequency.Annually => 1,
            _ => 1
        };
    }

    public static decimal CalculateHourlyGrossPay(decimal hourlyRate, double hours)
    {
        // Hours are converted from double to decimal first; e.g. 20 × 15.5 = 310.
        return hourlyRate * (decimal)hours;
    }

    /// <summary>
    /// e.g. 600 over 40 hours gives 15; zero hours throws DivideByZeroException.
    /// </summary>
    public static decimal CalculateHourlyRate(decimal paymentAmount, double hours)
    {
        return paymentAmount / (decimal)hours;
    }

    public static decimal CalculateSalaryGrossPay(decimal annualSalary,
        CheckPayFrequency payFrequency)
    {
        return annualSalary / GetFrequency(payFrequency);
    }

    /// <summary>
    /// Reverse of CalculateSalaryGrossPay; e.g. 2500 Semimonthly × 24 = 60000.
    /// </summary>
    public static decimal CalculateSalary(decimal paymentAmount, CheckPayFrequency payFrequency)
    {
        return paymentAmount * GetFrequency(payFrequency);
    }

    private static int GetFrequency(CheckPayFrequency payFrequency)
    {
        return payFrequency switch
        {
            CheckPayFrequency.Weekly => 52,
            CheckPayFrequency.Biweekly => 26,
            CheckPayFrequency.Semimonthly => 24,
            CheckPayFrequency.Monthly => 12,
            CheckPayFrequency.Quarterly => 4,
            CheckPayFrequency.Annually => 1,
            _ => 1
        };
    }
}
