/*
 * Lists how often electronic statements can be produced, carried in JSON as the upper-case strings
 * DAILY, WEEKLY and MONTHLY rather than as numbers.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI
{
    [JsonConverter(typeof(JsonStringEnumMemberConverter))]
    public enum ElectronicStatementFrequency
    {
        [EnumMember(Value = "DAILY")]
        Daily,
        [EnumMember(Value = "WEEKLY")]
        Weekly,
        [EnumMember(Value = "MONTHLY")]
        Monthly        
    }
}
