/*
 * Lists USState values, filtered when search text is given to those whose Description() text or
 * enum member name starts with it, ignoring case. The values are returned as nullable USState.
 */
using System.Threading.Tasks;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.Utilities.Search
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class StateSearch
    {
        public static async Task<IEnumerable<USState?>> Search(string searchString)
        {
            // Enum.GetValues returns the members sorted by underlying value, and that order
            // carries through to the result.
            var states = Enum.GetValues<USState>();
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return states.Cast<USState?>();
            }
            // A state is kept if either its description or its member name matches, so one prefix
            // can find it through either spelling.
            var filteredStates = states.Where(
                    x => x.Description().StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) || x.ToString().StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase)
                )
                .Cast<USState?>()
                .ToList();

            return filteredStates;
        }


    }

}
