/*
 * Filters businesses whose LegalName or DBAName starts with the search text, ignoring case. Null
 * input becomes an empty list, blank text returns the input, and matches are gathered eagerly with
 * ToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.Models.General;
using Microsoft.VisualBasic;

namespace PRIVETEC.Shared.Utilities.Search
{
    public static class BusinessSearch
    {
        public static IEnumerable<BusinessModel> Search(IEnumerable<BusinessModel> businesses, string searchString)
        {
            if (string.IsNullOrWhiteSpace(searchString) || businesses == null)
            {
                return businesses ?? new List<BusinessModel>();
            }
            // A null DBAName counts as no match, so only LegalName decides; "acme" matches a
            // business with either name beginning "Acme".
            return businesses.Where(x => x.LegalName.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) || (x.DBAName?.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) ?? false)).ToList();
        }
    }
}
