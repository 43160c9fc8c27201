/*
 * Links wage periods to a wage type and turns salaries into yearly amounts. WageType reads, by
 * reflection, the WageTypeAttribute placed on the enum member. AdjustedRate uses that type to
 * return hourly and piece rates unchanged, and sends salaries to AnnualizeSalary, which multiplies
 * by the number of such periods in a year. A null period, or any other type, leaves the rate as
 * given.
 */
using System.Reflection;

namespace PRIVETEC.Shared.Payroll.Wage
{
    public static class WagePeriodExtensions
    {
        /// <summary>
        /// Throws if the value has no named enum field or that field lacks the attribute, because
        /// both lookups use the null-forgiving operator.
        /// </summary>
        public static WageType WageType(this WagePeriod wagePeriod)
        {
            return wagePeriod.
                GetType().
                GetField(wagePeriod.ToString())!.
                GetCustomAttribute<WageTypeAttribute>(false)!.
                WageType;
        }

        public static decimal? AdjustedRate(this WagePeriod? wagePeriod, decimal? payRate)
        {
            return wagePeriod?.WageType() switch
            {
                PRIVETEC.Shared.Payroll.Wage.WageType.Hourly => payRate,
                PRIVETEC.Shared.Payroll.Wage.WageType.Piece => payRate,
                PRIVETEC.Shared.Payroll.Wage.WageType.Salary => AnnualizeSalary(wagePeriod, payRate),
                _ => payRate,
            };
        }

        private static decimal? AnnualizeSalary(WagePeriod? wagePeriod, decimal? salary)
        {
            const int WEEKS_PER_YEAR = 52;
            const int DAYS_PER_WEEK = 5;
            const int BIWEEKLY_PERIODS_PER_YEAR = 26;
            const int SEMIMONTHLY_PERIODS_PER_YEAR = 24;
            const int MONTHS_PER_YEAR = 12;
            const int QUARTERS_PER_YEAR = 4;

            if (salary == null) return salary;

            // For example, a daily rate of 100 gives 100 × 52 × 5 = 26,000, and a biweekly 2,000
            // gives 52,000. Annual and unlisted periods return the amount unchanged.
            return wagePeriod switch
            {
                WagePeriod.Daily => salary * WEEKS_PER_YEAR * DAYS_PER_WEEK,
                WagePeriod.Weekly => salary * WEEKS_PER_YEAR,
                WagePeriod.Biweekly => salary * BIWEEKLY_PERIODS_PER_YEAR,
                WagePeriod.Semimonthly => salary * SEMIMONTHLY_PERIODS_PER_YEAR,
                WagePeriod.Monthly => salary * MONTHS_PER_YEAR,
                WagePeriod.Quarterly => salary * QUARTERS_PER_YEAR,
                WagePeriod.Annually => salary,
                _ => salary
            };
        }
    }
}
