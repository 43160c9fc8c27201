/*
 * Lists boarding states, read and written in JSON through the EnumMember strings, with Description
 * giving display labels. Unknown is first, so it is the value zero and the default.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum BoardingStatus
{
    [Description("Unknown")]
    [EnumMember(Value = "UNKNOWN")]
    Unknown,
    [Description("Complete")]
    [EnumMember(Value = "COMPLETE")]
    Complete,
    [Description("In Progress")]
    [EnumMember(Value = "INPROGRESS")]
    InProgress,
    [Description("Declined")]
    [EnumMember(Value = "DECLINED")]
    Declined,
    [Description("Withdrawn")]
    [EnumMember(Value = "WITHDRAWN")]
    Withdrawn,
    [Description("Error")]
    [EnumMember(Value = "ERROR")]
    Error,
    [Description("Timed Out")]
    [EnumMember(Value = "TIMED_OUT")]
    TimedOut,
    /// <summary>
    /// The JSON text for Pending is PEND, not the member name spelled out, so incoming data must
    /// carry that exact string.
    /// </summary>
    [Description("Pending")]
    [EnumMember(Value = "PEND")]
    Pending
}
