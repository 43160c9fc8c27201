/*
 * Searches NodaTime's built-in TZDB zone locations by a case-insensitive substring of ZoneId, by
 * default keeping only locations with CountryCode "US". SearchZoneLocation returns the location
 * entries themselves. SearchTimezone resolves each matching ZoneId into a DateTimeZone through the
 * same default source.
 */
using NodaTime.TimeZones;

namespace PRIVETEC.Shared.Utilities.Search
{
    using NodaTime;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class TimezoneSearch
    {
        public static IEnumerable<TzdbZoneLocation> SearchZoneLocation(string searchString, bool onlyUSTimezones = true)
        {
            // ZoneLocations may be null in a TZDB source, so null falls back to an empty list;
            // "chicago" matches "America/Chicago".
            var zones = ((onlyUSTimezones ? TzdbDateTimeZoneSource.Default.ZoneLocations?.Where(x => x.CountryCode == "US") : TzdbDateTimeZoneSource.Default.ZoneLocations) ?? new List<TzdbZoneLocation>());
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return zones;
            }
            return zones?.Where(x => x.ZoneId.Contains(searchString, StringComparison.InvariantCultureIgnoreCase));
        }

        public static IEnumerable<DateTimeZone> SearchTimezone(string searchString, bool onlyUSTimezones = true)
        {
            var source = TzdbDateTimeZoneSource.Default;
            // Same selection as SearchZoneLocation, but the source is held in a variable so ForId
            // can use it below.
            var zones = ((onlyUSTimezones ? source.ZoneLocations?.Where(x => x.CountryCode == "US") : source.ZoneLocations) ?? new List<TzdbZoneLocation>());
            if (string.IsNullOrWhiteSpace(searchString))
            {
                // With blank search text, each kept location is resolved lazily to its
                // DateTimeZone through ForId.
                return zones.Select(x => source.ForId(x.ZoneId));
            }
            
            // Filtering and resolution are both deferred, so ForId runs only for matching ids, and
            // only when the result is enumerated.
            return zones?.Where(x => x.ZoneId.Contains(searchString, StringComparison.InvariantCultureIgnoreCase))?.Select(x => source.ForId(x.ZoneId));
        }

    }

}
