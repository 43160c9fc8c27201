/*
 * Filters company benefits by a typed prefix, matching case-insensitively under the invariant
 * culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.BusinessPortal.Client.Utilities.Search
{
    public static class BenefitSearch
    {
        public static IEnumerable<CheckCompanyBenefit> Search(IEnumerable<CheckCompanyBenefit> benefits, string searchString)
        {
            // A blank search returns the input unfiltered. A null list returns an empty list, so
            // callers never get null back.
            if (string.IsNullOrWhiteSpace(searchString) || benefits == null)
                return benefits ?? new List<CheckCompanyBenefit>();

            // A benefit matches if its Description or its BenefitType's Description() text starts
            // with the search. For example, "den" matches a description "Dental Plan".
            return benefits.Where(x => x.Description.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) ||
                                       x.BenefitType.Description().StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase)).ToList();
        }
    }
}
