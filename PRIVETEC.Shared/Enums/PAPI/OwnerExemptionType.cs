using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// Owner exemption of the business; EBoardingInfo.BusinessInfo.DEFAULT_OWNER_EXEMPTION_TYPE.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum OwnerExemptionType
{
    [EnumMember(Value = "NONE")]
    [Description("None")]
    NONE,
}
