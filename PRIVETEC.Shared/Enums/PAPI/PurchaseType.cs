using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// How the boarded equipment is acquired; EBoardingInfo.EquipmentInfo.DEFAULT_PURCHASE_TYPE.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum PurchaseType
{
    [EnumMember(Value = "PURCHASE")]
    [Description("Purchase")]
    Purchase,
}
