/*
 * Filters company benefits by a case-insensitive prefix match on either the benefit's own
 * Description or the text that BenefitType.Description() returns. When the search text is blank,
 * the input comes back unchanged.
 */
using PRIVETEC.Shared.DTOs.Check.Benefit;
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Search;

namespace PRIVETEC.Shared.Search
{
    public static class CompanyBenefitSearch
    {
        public static IEnumerable<CheckCompanyBenefit> Search(IEnumerable<CheckCompanyBenefit> benefits, string searchString)
        {
            // A null list gives back an empty list rather than null. Matches are copied into a new
            // list with ToList, so filtering happens immediately rather than on enumeration.
            if (string.IsNullOrWhiteSpace(searchString) || benefits == null)
            {
                return benefits ?? new List<CheckCompanyBenefit>();
            }
            return benefits.Where(x => x.Description.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) || 
                                       x.BenefitType.Description().StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase))
                .ToList();
        }
    }
}
