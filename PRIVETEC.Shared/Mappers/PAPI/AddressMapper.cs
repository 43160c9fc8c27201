/*
 * Builds a shared Address from a PAPI address and sends state and country through the PAPI enum
 * mappers.
 */
using PRIVETEC.Shared.DTOs.PAPI;
using PRIVETEC.Shared.Addresses;

namespace PRIVETEC.Shared.Mappers.PAPI;

public static class AddressMapper
{
    public static Address ElavonAddressToAddress(PapiAddress address)
    {
        // A null state or country carries through as null, but an unmapped state or country throws
        // and no Address is returned.
        var result = new Address()
        {
            Street1 = address.Line1,
            Street2 = address.Line2,
            City = address.City,
            State = StateMapper.ElavonStateToUSState(address.State),
            Zipcode = address.Postal,
            Country = CountyMapper.ElavonCountryToCountry(address.Country),
        };
        return result;
    }
}
