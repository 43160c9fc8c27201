/*
 * Has one member, USD, which appears in JSON as USD and has the value zero.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum Currency
{
    [EnumMember (Value = "USD")]
    USD
}
