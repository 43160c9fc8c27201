/*
 * Filters pay schedules when the name, or the text from the frequency's Description(), starts with
 * the search text, ignoring case. It can also drop inactive schedules. Search handles null input
 * and blank text, and otherwise combines MatchesFilter with the active check. MatchesFilter tries
 * the name first and then the frequency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.PaySchedule;

namespace PRIVETEC.Shared.Search
{
    public static class PayScheduleSearch
    {
        public static IEnumerable<PayScheduleDto> Search(IEnumerable<PayScheduleDto> paySchedules, string searchString, bool restrictToActive = true)
        {
            paySchedules = paySchedules ?? new List<PayScheduleDto>();
            // With blank search text, every schedule is returned, including inactive ones;
            // restrictToActive only applies once search text is given.
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return paySchedules;
            }
            // With restrictToActive true (the default), only schedules with Active set are kept.
            // With false, the clause (x.Active || true) is always true, so inactive schedules stay
            // too.
            return paySchedules.Where(x => MatchesFilter(x, searchString) && (x.Active || !restrictToActive));
        }
        
        public static bool MatchesFilter(this PayScheduleDto paySchedule, string searchString)
        {
            // Either check is enough: "w" keeps a schedule named "Warehouse", or one whose
            // frequency description starts with "W", even if its name does not.
            return string.IsNullOrWhiteSpace(searchString) || FilterByName(paySchedule, searchString) || FilterByFrequency(paySchedule, searchString);
        }

        private static bool FilterByName(this PayScheduleDto paySchedule, string searchString)
        {
            return paySchedule.Name.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
        }

        private static bool FilterByFrequency(this PayScheduleDto paySchedule, string searchString)
        {
            return paySchedule.Frequency.Description().StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
