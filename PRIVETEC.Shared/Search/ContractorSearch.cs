/*
 * Filters two contractor shapes by a case-insensitive name prefix: ContractorDto on FullName and
 * PayrollContractor on Name. Each Search overload replaces a null sequence with an empty list and
 * returns the input as-is for blank search text. Otherwise it applies the matching MatchesFilter
 * extension, which calls the private FilterByName. Results are lazy Where sequences, so matching
 * runs only when the caller enumerates them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.Payroll.Payroll;

namespace PRIVETEC.Shared.Search
{
    public static class ContractorSearch
    {
        public static IEnumerable<ContractorDto> Search(IEnumerable<ContractorDto> contractors, string searchString)
        {
            contractors = contractors ?? new List<ContractorDto>();
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return contractors;
            }
            return contractors.Where(x => MatchesFilter(x, searchString));
        }
        
        /// <summary>
        /// A blank search string counts as a match, which agrees with Search returning everything
        /// in that case. Because this method is public, a caller can test a single contractor
        /// against the same rule.
        /// </summary>
        public static bool MatchesFilter(this ContractorDto contractor, string searchString)
        {
            return string.IsNullOrWhiteSpace(searchString) || FilterByName(contractor, searchString);
        }

        private static bool FilterByName(this ContractorDto contractor, string searchString)
        {
            // The match is a prefix match, not a substring match: "jo" matches "John Smith" but
            // not "Ann Jones".
            return contractor.FullName.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Same flow as the ContractorDto overload. The compiler picks the overload from the
        /// element type of the sequence.
        /// </summary>
        public static IEnumerable<PayrollContractor> Search(IEnumerable<PayrollContractor> contractors, string searchString)
        {
            contractors = contractors ?? new List<PayrollContractor>();
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return contractors;
            }
            return contractors.Where(x => MatchesFilter(x, searchString));
        }

        public static bool MatchesFilter(this PayrollContractor contractor, string searchString)
        {
            return string.IsNullOrWhiteSpace(searchString) || FilterByName(contractor, searchString);
        }

        private static bool FilterByName(this PayrollContractor contractor, string searchString)
        {
            // PayrollContractor is matched on Name, whereas ContractorDto uses FullName.
            return contractor.Name.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
