/*
 * Has one member, None, which appears in JSON as NONE.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum AuthorizationMethod
{
    [EnumMember (Value = "NONE")]
    None
}
