using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// Security level of the boarded equipment; EBoardingInfo.EquipmentInfo.SECURITY_LEVEL.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum SecurityLevel
{
    [EnumMember(Value = "SAFE_T")]
    [Description("Safe-T")]
    SafeT,
}
