/*
 * Formats decimals as hour-minute text or US-dollar currency, and strips trailing zeros from a
 * decimal's scale.
 */
using System.Globalization;

namespace PRIVETEC.Shared.Extensions;

public static class DecimalExtensions
{
    /// <summary>
    /// Takes whole hours by truncation, then multiplies the remaining fraction by 60 and rounds it
    /// to minutes. For example, 2.5 gives "2 hr  30 m", and -1.5 gives -1 and -30.
    /// </summary>
    public static string ToHourMinuteTotal(this decimal hours)
    {
        var hour = Math.Truncate(hours);
        var minute = Math.Truncate(Math.Round((hours - hour) * 60));

        return $"{hour} hr  {minute} m";
    }

    public static string ToHourMinuteTotalHtml(this decimal hours)
    {
        var hour = Math.Truncate(hours);
        var minute = Math.Truncate(Math.Round((hours - hour) * 60));

        return $"<b>{hour}</b>hr  <b>{minute}</b>m";
    }

    /// <summary>
    /// Dividing by one written with 28 decimal places lowers the result's scale to the fewest
    /// digits needed. For example, 1.500 becomes 1.5 with the same value, and null stays null.
    /// </summary>
    public static decimal? Normalize(this decimal? value)
    {
        decimal? original = value;
        var newValue = original / 1.0000000000000000000000000000M;

        return newValue;
    }

    public static decimal Normalize(this decimal value)
    {
        decimal original = value;
        var newValue = original / 1.0000000000000000000000000000M;

        return newValue;
    }

    /// <summary>
    /// Returns null for null; otherwise 1234.5 gives "$1,234.50".
    /// </summary>
    public static string ToCurrency(this decimal? value)
    {
        // Ensure the value is not null.
        if (value is null)
            return null;

        // Format the value:
        // C - Currency
        // en-US - United States (English)
        return value.GetValueOrDefault().ToString("C", new CultureInfo("en-US"));
    }

    public static string ToCurrency(this decimal value)
    {
        // Format the value:
        // C - Currency
        // en-US - United States (English)
        return value.ToString("C", new CultureInfo("en-US"));
    }

}
