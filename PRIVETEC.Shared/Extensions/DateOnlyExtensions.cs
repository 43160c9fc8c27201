/*
 * Builds DateTime and DateTimeOffset values from DateOnly dates and lists the days or months
 * between two dates. The range methods accept their bounds in either order by calling themselves
 * again with the arguments swapped, and both ends are included in the list.
 */
namespace PRIVETEC.Shared.Extensions;

public static class DateOnlyExtensions
{
    #region Range
    public static DateTime ToDateTime(this DateOnly dateOnly)
    {
        return new DateTime(dateOnly.Year, dateOnly.Month, dateOnly.Day);
    }
    /// <summary>
    /// Only the Hours, Minutes and Seconds parts of timeSpan are used, so a span of 1.02:30:00
    /// gives 02:30:00 and any milliseconds are dropped.
    /// </summary>
    public static DateTimeOffset ToDateTimeOffset(this DateOnly dateOnly, TimeSpan timeSpan, TimeSpan offset)
    {
        return new DateTimeOffset(dateOnly.Year, dateOnly.Month, dateOnly.Day,
            timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds, offset);
    }
    public static DateTimeOffset ToDateTimeOffsetStartOfDay(this DateOnly dateOnly, TimeSpan offset)
    {
        return new DateTimeOffset(dateOnly.Year, dateOnly.Month, dateOnly.Day, 0, 0, 0, offset);
    }
    public static DateTimeOffset ToDateTimeOffsetEndOfDay(this DateOnly dateOnly, TimeSpan offset)
    {
        // The last tick before the next midnight in the same offset, which is 23:59:59.9999999.
        return ToDateTimeOffsetStartOfDay(dateOnly, offset).AddDays(1).AddTicks(-1);
    }
    public static List<DateOnly> DateRange(this DateOnly startDate, DateOnly endDate)
    {
        //Swap if startDate is after endDate
        if (startDate > endDate) return DateRange(endDate, startDate);
        var daysList = new List<DateOnly>();
        // Both dates become midnight DateTimes, so Days is exact: Jan 30 to Feb 2 gives 3 and the
        // loop adds 4 dates.
        var difference = ToDateTime(endDate) - ToDateTime(startDate);
        var days = difference.Days;
        for (var i = 0; i <= days; i++)
        {
            daysList.Add(startDate.AddDays(i));
        }
        return daysList;
    }
    public static List<DateOnly> MonthDateRange(this DateOnly startMonth, DateOnly endMonth)
    {
        //Swap if startMonth is after endMonth
        if (startMonth > endMonth) return MonthDateRange(endMonth, startMonth);
        // Months are counted as Year*12 + Month-1, so November of one year to February of the next
        // gives 3 and the list has 4 entries. Each entry is AddMonths from startMonth itself, so a
        // day clamped in a short month does not carry into later months.
        var monthDifference = Math.Abs((endMonth.Year * 12) + endMonth.Month - 1 - ((startMonth.Year * 12) + (startMonth.Month - 1)));
        var monthsList = new List<DateOnly>();
        for (var i = 0; i <= monthDifference; i++)
        {
            monthsList.Add(startMonth.AddMonths(i));
        }
        return monthsList;
    }
    public static int MonthsUntil(this DateOnly startDate, DateOnly endDate)
    {
        // The day of the month is ignored, and the result is negative when endDate falls in an
        // earlier month.
        return (endDate.Year * 12 + endDate.Month - 1) - (startDate.Year * 12 + startDate.Month - 1);
    }
    #endregion
}
