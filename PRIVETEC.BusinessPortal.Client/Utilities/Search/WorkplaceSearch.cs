using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.BusinessPortal.Client.Utilities.Search
{
    public static class WorkplaceSearch
    {
        /// <summary>
        /// Searches a collection of workplaces for those that match the specified search string in their name, address, city, state, or zipcode.
        /// </summary>
        /// <param name="workplaces">The collection of <see cref="WorkplaceDto"/> to search.</param>
        /// <param name="searchString">The string to match against workplace properties.</param>
        /// <returns>An <see cref="IEnumerable{WorkplaceDto}"/> containing workplaces that match the search criteria. If no criteria are specified, returns the original collection.</returns>
        public static IEnumerable<WorkplaceDto> Search(IEnumerable<WorkplaceDto> workplaces, string searchString)
        {
            // Blank text returns the input unfiltered. A null input becomes an empty list.
            if (string.IsNullOrWhiteSpace(searchString))
                return workplaces ?? new List<WorkplaceDto>();

            // This result is a lazy query, not a list, so the filter runs again on each
            // enumeration. Street2 is optional and never matches when absent. A null collection
            // yields an empty list.
            return workplaces?.Where(x => x.Name.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) ||
                                       x.Address.Street1.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) ||
                                       (x.Address.Street2?.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) ?? false) ||
                                       x.Address.City.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) ||
                                       x.Address.State.Description().StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) ||
                                       x.Address.Zipcode.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase)) ?? new List<WorkplaceDto>();
        }
    }
}
