using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CaptureMethod
{
    [EnumMember (Value = "HOST")]
    Host,
    [EnumMember (Value = "HYBRID")]
    Hybrid,
    [EnumMember (Value = "TERMINAL")]
    Terminal
}
