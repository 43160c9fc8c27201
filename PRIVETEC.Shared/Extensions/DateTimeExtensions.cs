/*
 * Date helpers for DateTime: stepping back to the most recent given weekday, listing the days or
 * months between two dates, finding the start and end of a month, and turning a card expiry string
 * into a date. Unlike the DateOnly range methods, DatesInRange and MonthsRange do not swap
 * reversed bounds, and a gap of a day or more backwards gives an empty list.
 */
namespace PRIVETEC.Shared.Extensions;

public static class DateTimeExtensions
{
    #region Conversions

    public static DateTime PreviousDay(this DateTime startDate, DayOfWeek dayOfWeek)
    {
        if (startDate.DayOfWeek == dayOfWeek) return startDate;
        // Goes back (7 + (current - target)) % 7 days. From Wednesday to Monday that is (7+2)%7 =
        // 2 days back, and from Wednesday to Friday it is (7-2)%7 = 5 days back.
        return startDate.AddDays(-((7 + (startDate.DayOfWeek - dayOfWeek)) % 7));
    }

    public static DateOnly ToDateOnly(this DateTime dateTime)
    {
        return new DateOnly(dateTime.Year, dateTime.Month, dateTime.Day);
    }

    public static List<DateTime> DatesInRange(this DateTime startDate, DateTime endDate)
    {
        var daysList = new List<DateTime>();
        // The time of day counts and Days drops partial days, so 10:00 to 09:00 on the next day
        // gives 0 and the list holds only startDate.
        var difference = endDate - startDate;
        int days = difference.Days;
        for (int i = 0; i <= days; i++)
        {
            daysList.Add(startDate.AddDays(i));
        }
        return daysList;
    }

    public static int MonthsBetweenRange(this DateTime startDate, DateTime endDate)
    {
        // The day is ignored, so Jan 31 to Feb 1 counts as 1 month.
        var startMonth = 12 * startDate.Year + startDate.Month;
        var endMonth = 12 * endDate.Year + endDate.Month;
        var result = endMonth - startMonth;
        return result;
    }

    public static List<DateTime> MonthsRange(this DateTime startDate, DateTime endDate)
    {
        var monthsList = new List<DateTime>();
        var months = MonthsBetweenRange(startDate, endDate);
        for (int i = 0; i <= months; i++)
        {
            // Each entry keeps the start's day and time, and AddMonths clamps it to the end of
            // shorter months.
            monthsList.Add(startDate.AddMonths(i));
        }
        return monthsList;
    }
    public static DateTime ToDateTimeZeroed(this DateOnly dateOnly)
    {
        return dateOnly.ToDateTime(new TimeOnly(0, 0));
    }
    public static DateTime ToStartOfMonth(this DateTime dateTime)
    {
        return new DateTime(dateTime.Year, dateTime.Month, 1);
    }
    public static DateTime ToEndOfMonth(this DateTime dateTime)
    {
        return ToStartOfMonth(dateTime).AddMonths(1).AddTicks(-1);
    }
    public static DateTime FromCardExpirationDate(this string dateString)
    {
        // The first two characters are the month and the last two are the year, so both "MM/YY"
        // and "MMYY" work. The year is read as 2000 plus those digits, and the result is the last
        // day of that month. int.Parse throws on non-digits.
        var monthString = string.Join("", dateString.Take(2));
        var yearString = string.Join("", dateString.TakeLast(2));
        int month = int.Parse(monthString);
        var dateTime =  new DateTime(int.Parse(yearString) + 2000, month, 1).AddMonths(1).AddDays(-1);
        return dateTime;
    }
    #endregion
}
