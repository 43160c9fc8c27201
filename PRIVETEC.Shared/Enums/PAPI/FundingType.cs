/*
 * Names the funding speeds, whose JSON form is a numeric string rather than the enum's position.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI
{
    [JsonConverter(typeof(JsonStringEnumMemberConverter))]
    public enum FundingType
    {
        /// <summary>
        /// Standard is 0 in C# but travels as the string 14, while TrueDaily is 3 in C# but travels
        /// as the string 0, so never cast between the two.
        /// </summary>
        [EnumMember(Value = "14")]
        [System.ComponentModel.Description("Standard")]
        Standard,
        [EnumMember(Value = "3")]
        [System.ComponentModel.Description("Next Day")]
        NextDay,
        [EnumMember(Value = "13")]
        [System.ComponentModel.Description("Fast Track")]
        FastTrack,
        [EnumMember(Value = "0")]
        [System.ComponentModel.Description("True Daily")]
        TrueDaily
    }
}
