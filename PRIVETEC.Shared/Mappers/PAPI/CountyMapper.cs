/*
 * Converts the PAPI country enum to the shared Country enum; only the United States is mapped.
 */
using System.ComponentModel;
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.Mappers.PAPI;

public static class CountyMapper
{
    public static Enums.Country? ElavonCountryToCountry(Enums.PAPI.ElavonCountry? country)
    {
        // A missing country stays null rather than throwing.
        if (country == null)
        {
            return null;
        }
        // Any country other than UnitedStates throws, and its name goes into the message.
        return country switch
        {
            Enums.PAPI.ElavonCountry.UnitedStates => Enums.Country.US,
            _ => throw new InvalidEnumArgumentException($"{country} is not a valid country"),
        };
    }
}
