/*
 * Looks up a time zone by id and returns null for blank ids or for ids the provider does not know.
 */
using NodaTime;

namespace PRIVETEC.Shared.Extensions;

public static class DateTimeZoneProviderExtensions
{
    public static DateTimeZone? GetZone(this IDateTimeZoneProvider provider, string zoneId)
    {
        if (string.IsNullOrWhiteSpace(zoneId)) return null;
        return provider.GetZoneOrNull(zoneId);
    }
}
