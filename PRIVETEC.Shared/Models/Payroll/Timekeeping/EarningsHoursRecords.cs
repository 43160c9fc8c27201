/*
 * Holds hour totals split into regular, overtime, double overtime and holiday buckets, with no
 * workplace or date. The extensions total these buckets, build them from daily records, or add
 * amounts to them, and each returns a new record.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;

namespace PRIVETEC.Shared.Models.Payroll.Timekeeping
{
    public record EarningsHoursRecord(
            decimal RegularHours,
            decimal OvertimeHours,
            decimal DoubleOvertimeHours,
            decimal HolidayHours
        );

    public static class EarningsHoursRecordExtensions
    {
        /// <summary>
        /// Adds the four buckets into one figure.
        /// </summary>
        public static decimal TotalHours(this EarningsHoursRecord earningsHours) =>
            earningsHours.RegularHours +
            earningsHours.OvertimeHours +
            earningsHours.DoubleOvertimeHours +
            earningsHours.HolidayHours;

        /// <summary>
        /// Builds a fresh total by summing each bucket over the daily records. The record it is
        /// called on is never read, so its own hours do not carry into the result.
        /// </summary>
        public static EarningsHoursRecord Construct(this EarningsHoursRecord earningsHours, IEnumerable<DailyEarningsHoursRecord> dailyEarningsHours) =>
            new
            (
                dailyEarningsHours.Sum(x => x.RegularHours),
                dailyEarningsHours.Sum(x => x.OvertimeHours),
                dailyEarningsHours.Sum(x => x.DoubleOvertimeHours),
                dailyEarningsHours.Sum(x => x.HolidayHours)
            );

        /// <summary>
        /// Same per-bucket summing as the overload above, but called as a plain static method.
        /// Empty input gives zeros.
        /// </summary>
        public static EarningsHoursRecord Construct(IEnumerable<DailyEarningsHoursRecord> dailyEarningsHours) =>
            new
            (
                dailyEarningsHours.Sum(x => x.RegularHours),
                dailyEarningsHours.Sum(x => x.OvertimeHours),
                dailyEarningsHours.Sum(x => x.DoubleOvertimeHours),
                dailyEarningsHours.Sum(x => x.HolidayHours)
            );

        /// <summary>
        /// Returns a new record with each amount added to its matching bucket and leaves the
        /// original unchanged, e.g. regular 8 plus 2 gives 10.
        /// </summary>
        public static EarningsHoursRecord Combine(this EarningsHoursRecord earningsHours, decimal regularHours, decimal overtimeHours, decimal doubleOvertimeHours, decimal holidayHours) =>
            new
            (
                earningsHours.RegularHours + regularHours,
                earningsHours.OvertimeHours + overtimeHours,
                earningsHours.DoubleOvertimeHours + doubleOvertimeHours,
                earningsHours.HolidayHours + holidayHours
            );
    }
}
