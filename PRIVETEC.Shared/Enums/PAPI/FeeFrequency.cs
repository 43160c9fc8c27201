/*
 * Holds the single fee frequency, Monthly, which JSON carries as the string MONTHLY.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI
{
    [JsonConverter(typeof(JsonStringEnumMemberConverter))]
    public enum FeeFrequency
    {
        [EnumMember(Value = "MONTHLY")]
        Monthly
    }
}
