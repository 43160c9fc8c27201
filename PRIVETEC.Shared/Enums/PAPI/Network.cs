using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// Processing network of the boarded equipment; EBoardingInfo.EquipmentInfo.DEFAULT_NETWORK.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum Network
{
    [EnumMember(Value = "ELAVON")]
    [Description("Elavon")]
    Elavon,
}
