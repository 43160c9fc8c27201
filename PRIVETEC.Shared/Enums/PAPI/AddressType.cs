/*
 * Names the role an address plays; the converter attribute makes JSON use these upper-case
 * EnumMember strings rather than member names or numbers.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum AddressType
{
    [EnumMember (Value = "BUSINESS")]
    Business,
    [EnumMember (Value = "LEGAL")]
    Legal,
    [EnumMember (Value = "SHIPPING")]
    Shipping,
    [EnumMember (Value = "MAILING")]
    Mailing,
    [EnumMember (Value = "PRINCIPAL")]
    Principal,
    [EnumMember (Value = "PREVIOUS")]
    Previous,
    [EnumMember (Value = "STATEMENT")]
    Statement,
}
