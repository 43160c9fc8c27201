/*
 * Lists the PAPI month names, numbered 1 to 12 so that a calendar month number casts straight to
 * the matching member. JsonStringEnumMemberConverter reads and writes the upper-case EnumMember
 * text, and Description holds the display name.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// Month of a PAPI date; Date casts the 1 to 12 month number straight to this enum, so the values match those numbers.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum Month
{
    /// <summary>
    /// January is 1, not the enum default of 0, so default(Month) names no member.
    /// </summary>
    [EnumMember(Value = "JANUARY")]
    [Description("January")]
    January = 1,
    [EnumMember(Value = "FEBRUARY")]
    [Description("February")]
    February = 2,
    [EnumMember(Value = "MARCH")]
    [Description("March")]
    March = 3,
    [EnumMember(Value = "APRIL")]
    [Description("April")]
    April = 4,
    [EnumMember(Value = "MAY")]
    [Description("May")]
    May = 5,
    [EnumMember(Value = "JUNE")]
    [Description("June")]
    June = 6,
    [EnumMember(Value = "JULY")]
    [Description("July")]
    July = 7,
    [EnumMember(Value = "AUGUST")]
    [Description("August")]
    August = 8,
    [EnumMember(Value = "SEPTEMBER")]
    [Description("September")]
    September = 9,
    [EnumMember(Value = "OCTOBER")]
    [Description("October")]
    October = 10,
    [EnumMember(Value = "NOVEMBER")]
    [Description("November")]
    November = 11,
    /// <summary>
    /// 12 is the last value; casting 0 or 13 yields an unnamed value rather than an error.
    /// </summary>
    [EnumMember(Value = "DECEMBER")]
    [Description("December")]
    December = 12,
}
