/*
 * Checks whether every address passed in has the same seven fields as the first one. It returns
 * false at the first mismatch and true otherwise.
 */
using PRIVETEC.Shared.DTOs.PAPI;

namespace PRIVETEC.Shared.Utilities.PAPI
{
    public static class AddressComparer
    {
        public static bool CompareAddresses(params PapiAddress[] addresses)
        {
            // Zero or one address counts as a match, since there is nothing to compare.
            if (addresses.Length < 2)
                return true;

            var baseAddress = addresses[0];

            for (int i = 1; i < addresses.Length; i++)
            {
                // Because of the null-conditional operators, a null address behaves as if all its
                // fields were null: two null addresses match, and a null address matches one whose
                // seven fields are all null.
                var compare1 = baseAddress?.Line1 == addresses[i]?.Line1;
                var compare2 = baseAddress?.Line2 == addresses[i]?.Line2;
                var compare3 = baseAddress?.City == addresses[i]?.City;
                var compare4 = baseAddress?.State == addresses[i]?.State;
                var compare5 = baseAddress?.Postal == addresses[i]?.Postal;
                var compare6 = baseAddress?.Country == addresses[i]?.Country;
                var compare7 = baseAddress?.Classification == addresses[i]?.Classification;

                // Any differing field stops the loop, so later addresses are not examined.
                if (!compare1 || !compare2 || !compare3 || !compare4 || !compare5 || !compare6 || !compare7)
                {
                    return false;
                }
            }
            return true;
        }


    }

}
