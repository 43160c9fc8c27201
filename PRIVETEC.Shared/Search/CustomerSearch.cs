/*
 * Extension method that keeps customers whose Name contains the search text anywhere, ignoring
 * case. A null sequence becomes an empty list, and blank search text returns the input unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.Merchant.Customers;

namespace PRIVETEC.Shared.Search
{
    public static class CustomerSearch
    {
        public static IEnumerable<Customer> Search(this IEnumerable<Customer> customers, string searchString)
        {
            {
                customers = customers ?? new List<Customer>();
                if (string.IsNullOrWhiteSpace(searchString))
                {
                    return customers;
                }
                // This is a substring match: "ark" matches "Corner Market".
                return customers.Where(x => x.Name.Contains(searchString, StringComparison.InvariantCultureIgnoreCase));
            }
        }
    }
}
