/*
 * Matches paydays by formatting each Payday value with a format string and checking whether the
 * result starts with the search text, ignoring case. Search handles null input and blank text, and
 * passes its format through MatchesFilter to the private FilterByPayday.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.DTOs.Check.Company;

namespace PRIVETEC.Shared.Search
{
    public static class PaydaySearch
    {
        /// <summary>
        /// Under the default format, the rendered text begins with the weekday name, so "fri" keeps
        /// every payday that falls on a Friday. Typing a month requires a different format.
        /// </summary>
        public static IEnumerable<CheckPayday> Search(IEnumerable<CheckPayday> paydays, string searchString, string defaultFormat = "dddd, MMM dd, yyyy")
        {
            paydays = paydays ?? new List<CheckPayday>();
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return paydays;
            }
            return paydays.Where(x => MatchesFilter(x, searchString, defaultFormat));
        }

        public static bool MatchesFilter(this CheckPayday payday, string searchString, string format)
        {
            return string.IsNullOrWhiteSpace(searchString) || FilterByPayday(payday, searchString, format);
        }

        private static bool FilterByPayday(this CheckPayday payday, string searchString, string format)
        {
            // The date is formatted again for every item each time the sequence is enumerated.
            return payday.Payday.ToString(format).StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
