using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// Merchant statement type sent when boarding; EBoardingInfo.Statement.DEFAULT_TYPE is the only value the code sends.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum StatementType
{
    [EnumMember(Value = "SURCHARGE_TIERED")]
    [Description("Surcharge Tiered")]
    SURCHARGE_TIERED,
}
