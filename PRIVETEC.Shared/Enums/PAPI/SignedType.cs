using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// How the merchant application is signed; EBoardingInfo.DEFAULT_SIGNED_TYPE.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum SignedType
{
    [EnumMember(Value = "ELECTRONIC")]
    [Description("Electronic")]
    Electronic,
}
