/*
 * Lists close methods: manual, automatic at terminal or host, and Quick. JSON uses the upper-case
 * EnumMember strings, and Manual is the zero default.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CloseMethod
{
    [Description("Manual")]
    [EnumMember (Value = "MANUAL")]
    Manual,
    [Description("Terminal Auto")]
    [EnumMember (Value = "TERMINAL_AUTO")]
    TerminalAuto,
    [Description("Host Auto")]
    [EnumMember (Value = "HOST_AUTO")]
    HostAuto,
    [Description("Quick")]
    [EnumMember (Value = "QUICK")]
    Quick
}
