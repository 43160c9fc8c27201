/*
 * Holds one workplace's hours for one date, split into regular, overtime, double overtime and
 * holiday buckets. The helpers add those buckets for a single day, or fold many days into one
 * period total.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;

namespace PRIVETEC.Shared.Models.Payroll.Timekeeping
{
    public record DailyEarningsHoursRecord(
        WorkplaceDto Workplace,
        DateTime Date,
        decimal RegularHours,
        decimal OvertimeHours,
        decimal DoubleOvertimeHours,
        decimal HolidayHours
        );

    public static class DailyEarningsHoursRecordExtensions
    {
        /// <summary>
        /// Adds the four buckets, e.g. 8 regular + 2 overtime + 0 + 0 gives 10.
        /// </summary>
        public static decimal TotalHours(this DailyEarningsHoursRecord dailyEarningsHours) =>
            dailyEarningsHours.RegularHours +
            dailyEarningsHours.OvertimeHours +
            dailyEarningsHours.DoubleOvertimeHours +
            dailyEarningsHours.HolidayHours;

        /// <summary>
        /// Sums each bucket across all days and drops workplace and date. An empty sequence yields
        /// all zeros, and the sequence is enumerated once per bucket.
        /// </summary>
        public static EarningsHoursRecord Combine(this IEnumerable<DailyEarningsHoursRecord> dailyEarningsHours) =>
            new
            (
                dailyEarningsHours.Sum(x => x.RegularHours),
                dailyEarningsHours.Sum(x => x.OvertimeHours),
                dailyEarningsHours.Sum(x => x.DoubleOvertimeHours),
                dailyEarningsHours.Sum(x => x.HolidayHours)
            );
    }
}
