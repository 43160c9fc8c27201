/*
 * Represents a fraud check outcome, exchanged in JSON as PASS, FAIL or NOT_APPLICABLE.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI
{
    [JsonConverter(typeof(JsonStringEnumMemberConverter))]
    public enum FraudCheckDecision
    {
        /// <summary>
        /// Pass has underlying value 0, so an unassigned field of this type defaults to Pass.
        /// </summary>
        [EnumMember(Value = "PASS")]
        [System.ComponentModel.Description("Pass")]
        Pass,
        [EnumMember(Value = "FAIL")]
        [System.ComponentModel.Description("Fail")]
        Fail,
        [EnumMember(Value = "NOT_APPLICABLE")]
        [System.ComponentModel.Description("Not Applicable")]
        NotApplicable
    }
}
