/*
 * Extension method that keeps merchant terminals whose TerminalName contains the search text,
 * ignoring case. A null sequence yields an empty list, and blank search text returns the input
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.Merchant.Merchants;

namespace PRIVETEC.Shared.Search
{
    public static class MerchantTerminalSearch
    {
        public static IEnumerable<MerchantTerminal> Search(this IEnumerable<MerchantTerminal> terminals, string searchString)
        {
            if (string.IsNullOrWhiteSpace(searchString) || terminals == null)
            {
                return terminals ?? new List<MerchantTerminal>();
            }
            // Substring match, so "02" matches "Front Desk 02" as well as "02 Back Office".
            return terminals.Where(x => x.TerminalName.Contains(searchString, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
