/*
 * Formats a TimeSpan's hour, minute and second components as bold HTML. Days are dropped, so 26
 * hours shows as 2hr.
 */
namespace PRIVETEC.Shared.Extensions;

public static class TimeSpanExtensions
{
    public static string HourMinuteSecondHtml(this TimeSpan timeSpan)
    {
        var hour = timeSpan.Hours;
        var minute = timeSpan.Minutes;
        var second = timeSpan.Seconds;

        return $"<b>{hour}</b>hr <b>{minute}</b>m <b>{second}</b>s";
    }
}
