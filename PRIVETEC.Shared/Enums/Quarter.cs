/*
 * Quarters whose EnumMember wire form is lower-case q1 to q4 and whose display text runs from
 * Quarter 1 to Quarter 4. Values start at 0, so (int)Q1 is 0, not 1.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum Quarter
{
    [EnumMember(Value = "q1")]
    [Description("Quarter 1")]
    Q1,
    
    [EnumMember(Value = "q2")]
    [Description("Quarter 2")]
    Q2,
    
    [EnumMember(Value = "q3")]
    [Description("Quarter 3")]
    Q3,
    
    [EnumMember(Value = "q4")]
    [Description("Quarter 4")]
    Q4
}
