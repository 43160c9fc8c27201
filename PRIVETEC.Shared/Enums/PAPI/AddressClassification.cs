/*
 * Classifies an address as business or residential; the converter writes the EnumMember strings to
 * JSON, while Description holds a separate display label.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum AddressClassification
{
    [Description("Business Address")]
    [EnumMember (Value = "BUSINESS_STREET_ADDRESS")]
    BusinessStreetAddress,
    [Description("Residential Address")]
    [EnumMember (Value = "PHYSICAL_RESIDENTIAL_ADDRESS")]
    PhyscialResidentialAddress
}
