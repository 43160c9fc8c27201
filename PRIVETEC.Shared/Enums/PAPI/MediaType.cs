using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// How merchant statements are delivered; EBoardingInfo.Statement.DEFAULT_MEDIA is the only value the code sends.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum MediaType
{
    [EnumMember(Value = "DYNAMIC_MERCHANT_REPORTING")]
    [Description("Dynamic Merchant Reporting")]
    DYNAMIC_MERCHANT_REPORTING,
}
