/*
 * Formats a NodaTime zone for display as its current UTC offset followed by its id, and reads a
 * zone's offset either now or at the start of a given day.
 */
using NodaTime;

namespace PRIVETEC.Shared.Extensions;

public static class DateTimeZoneExtensions
{
    public static string Name(this DateTimeZone timezone)
    {
        if (timezone == null) return string.Empty;
        // The custom hh:mm format prints no sign, so the sign is added separately, and only
        // offsets above zero get "+".
        return $"(UTC {(timezone.UtcOffsetTimeSpan() > TimeSpan.Zero ? "+" : "-")}{timezone.UtcOffsetTimeSpan().ToString(@"hh\:mm")}) {timezone.Id}";
    }

    public static TimeSpan UtcOffsetTimeSpan(this DateTimeZone timezone)
    {
        return timezone.GetUtcOffset(Instant.FromDateTimeUtc(DateTime.UtcNow)).ToTimeSpan();
    }

    public static TimeSpan UtcOffsetTimeSpan(this DateTimeZone timezone, DateTime dateTime)
    {
        return timezone.AtStartOfDay(LocalDate.FromDateTime(dateTime)).Offset.ToTimeSpan();
    }
}
