/*
 * Shared address shape with computed, JSON-ignored display strings: the two street lines are
 * joined by a space, then city, state, zipcode and country by commas.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.Addresses;

public interface IAddress
{
    #region Public Properties

    string Street1 { get; set; }

    string? Street2 { get; set; }

    string City { get; set; }

    string Zipcode { get; set; }

    USState? State { get; set; }

    Country? Country { get; set; }

    #endregion

    [JsonIgnore]
    string AddressLine1 => Street1 + (Street2 != null ? " " + Street2 : "");
    [JsonIgnore]
    string AddressLine2 => $"{City}, {State}, {Zipcode}, {Country}";
    [JsonIgnore]
    string FullAddress => AddressLine1 + ", " + AddressLine2;
}
