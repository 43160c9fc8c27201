/*
 * Lists the US states whose description or enum name begins with the search text, as nullable
 * USState values. The method is async but awaits nothing, so its task is already complete when it
 * returns.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.BusinessPortal.Client.Utilities.Search
{
    public static class StateSearch
    {
        public static async Task<IEnumerable<USState?>> Search(string searchString)
        {
            var states = Enum.GetValues<USState>();
            if (string.IsNullOrWhiteSpace(searchString))
            {
                // With blank text, every state is returned, cast to nullable, without filtering.
                return states.Cast<USState?>();
            }
            // Both the Description() text and the ToString() enum name are checked, so either form
            // of the state's name can match.
            return states.Where(x => x.Description().StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) ||
                                        x.ToString().StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase)).Cast<USState?>().ToList();
        }
    }
}
