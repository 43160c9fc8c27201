/*
 * Holds the one fee type, WMF, sent and read in JSON as WMF and labelled by its Description.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI
{
    [JsonConverter(typeof(JsonStringEnumMemberConverter))]
    public enum FeeType
    {
        [EnumMember(Value = "WMF")]
        [System.ComponentModel.Description("Wireless Maintenance Fee")]
        WMF
    }
}
