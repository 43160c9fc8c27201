/*
 * Chooses net-credit or gross funding, carried in JSON as NETCREDIT or GROSS. NetCredit, at
 * position 0, is the default value of an unassigned field.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI
{
    [JsonConverter(typeof(JsonStringEnumMemberConverter))]
    public enum FundingMethod
    {
        [EnumMember(Value = "NETCREDIT")]
        [System.ComponentModel.Description("Net Credit")]
        NetCredit,
        [EnumMember(Value = "GROSS")]
        [System.ComponentModel.Description("Gross")]
        Gross
    }
}
