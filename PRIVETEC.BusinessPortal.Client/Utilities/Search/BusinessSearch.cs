/*
 * Prefix-filters businesses by legal name or DBA name, ignoring case under the invariant culture.
 * A blank search returns the input, and a null list returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.Models.General;

namespace PRIVETEC.BusinessPortal.Client.Utilities.Search
{
    public static class BusinessSearch
    {
        public static IEnumerable<BusinessModel> Search(IEnumerable<BusinessModel> businesses, string searchString)
        {
            if (string.IsNullOrWhiteSpace(searchString) || businesses == null)
                return businesses ?? new List<BusinessModel>();

            // DBAName may be null. The ?? then yields false, so such a business can match on
            // LegalName alone.
            return businesses.Where(x => x.LegalName.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) ||
                                         (x.DBAName?.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) ?? false)).ToList();
        }
    }
}
