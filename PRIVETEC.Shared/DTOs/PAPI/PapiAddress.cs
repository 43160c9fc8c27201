/*
 * Carries a postal address whose DataAnnotations limits and JSON names shape a PAPI payload, plus
 * string forms built from the same fields and kept out of JSON.
 */
using Macross.Json.Extensions;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Enums.PAPI;
using PRIVETEC.Shared.Utilities;
using NodaTime;

namespace PRIVETEC.Shared.DTOs.PAPI;

public class PapiAddress
{
    /// <summary>
    /// Only Country is preset. State and Classification stay null despite Required, so a validator
    /// run on a fresh instance fails on them until they are set.
    /// </summary>
    public PapiAddress()
    {
        Country = ElavonCountry.UnitedStates;
    }

    public PapiAddress(string line1, string line2, string city, ElavonState state, string postal, ElavonCountry country, AddressClassification? classification = null)
    {
        Line1 = line1;
        Line2 = line2;
        City = city;
        State = state;
        Postal = postal;
        Country = country;
        Classification = classification;

    }

    /// <summary>
    /// Serialized as streetName. Line2 and Postal are renamed to lineTwo and postCode, and the
    /// other properties keep their names.
    /// </summary>
    [Required, MaxLength(31), JsonPropertyName("streetName")]
    public string? Line1 { get; set; }

    [MaxLength(35), JsonPropertyName("lineTwo")]
    public string? Line2 { get; set; }

    [Required, MaxLength(35)] 
    public string? City { get; set; }

    [Required]
    public ElavonState? State { get; set; }

    [Required, MaxLength(10), JsonPropertyName("postCode")]
    public string? Postal { get; set; }

    [Required]
    public ElavonCountry? Country { get; set; }

    [Required]
    public AddressClassification? Classification { get; set; }

    [JsonIgnore]
    public string FullAddress => $"{AddressStreet}, {AddressArea}";

    /// <summary>
    /// Line2 and its comma are added only when Line2 is not null, so an empty Line2 still adds a
    /// comma.
    /// </summary>
    [JsonIgnore]
    public string AddressStreet => $"{Line1}," + (Line2 != null ? $"{Line2}," : "");

    /// <summary>
    /// State and Country are rendered through EnumUtils.GetEnumDescription.
    /// </summary>
    [JsonIgnore]
    public string AddressArea => $"{City}, {EnumUtils.GetEnumDescription(State)}, {Postal}, {EnumUtils.GetEnumDescription(Country)}";
}
