/*
 * Defines a fixed set of markup levels from 0.00 to 8.00 that serialize to JSON as spelled-out
 * text rather than as numbers. Each member carries two strings: a Description for display and an
 * EnumMember value that the converter named on the enum writes and reads. Members get implicit
 * integer values in declaration order, so a member's integer says nothing about its markup.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// Description holds the markup as a two-decimal number for display; EnumMember holds the
/// spelled-out JSON text, so a new member needs both, e.g. 2.50 as TWO_POINT_FIVE_ZERO.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum DCCMarkUp
{
    /// <summary>
    /// ZERO is the first member, so it is also the enum's default value of zero.
    /// </summary>
    [Description("0.00")]
    [EnumMember(Value = "ZERO")]
    ZERO,
    /// <summary>
    /// This member's integer value is 1, not 1.90: the markup figure lives only in the Description,
    /// so code that needs the number must read that attribute rather than cast the member.
    /// </summary>
    [Description("1.90")]
    [EnumMember(Value = "ONE_POINT_NINE_ZERO")]
    ONE_POINT_NINE_ZERO,
    [Description("2.00")]
    [EnumMember(Value = "TWO_POINT_ZERO_ZERO")]
    TWO_POINT_ZERO_ZERO,
    [Description("2.25")]
    [EnumMember(Value = "TWO_POINT_TWO_FIVE")]
    TWO_POINT_TWO_FIVE,
    [Description("2.50")]
    [EnumMember(Value = "TWO_POINT_FIVE_ZERO")]
    TWO_POINT_FIVE_ZERO,
    [Description("2.75")]
    [EnumMember(Value = "TWO_POINT_SEVEN_FIVE")]
    TWO_POINT_SEVEN_FIVE,
    /// <summary>
    /// 2.85 breaks the quarter-point pattern of its neighbours. Members are kept in ascending
    /// Description order, so inserting a new level mid-list shifts the implicit integers of every
    /// member after it.
    /// </summary>
    [Description("2.85")]
    [EnumMember(Value = "TWO_POINT_EIGHT_FIVE")]
    TWO_POINT_EIGHT_FIVE,
    [Description("3.00")]
    [EnumMember(Value = "THREE_POINT_ZERO_ZERO")]
    THREE_POINT_ZERO_ZERO,
    [Description("3.50")]
    [EnumMember(Value = "THREE_POINT_FIVE_ZERO")]
    THREE_POINT_FIVE_ZERO,
    [Description("3.75")]
    [EnumMember(Value = "THREE_POINT_SEVEN_FIVE")]
    THREE_POINT_SEVEN_FIVE,
    /// <summary>
    /// 3.99 is another off-step level; its JSON text spells out each digit of the two decimals, as
    /// the other members do.
    /// </summary>
    [Description("3.99")]
    [EnumMember(Value = "THREE_POINT_NINE_NINE")]
    THREE_POINT_NINE_NINE,
    [Description("4.00")]
    [EnumMember(Value = "FOUR_POINT_ZERO_ZERO")]
    FOUR_POINT_ZERO_ZERO,
    [Description("4.25")]
    [EnumMember(Value = "FOUR_POINT_TWO_FIVE")]
    FOUR_POINT_TWO_FIVE,
    [Description("4.50")]
    [EnumMember(Value = "FOUR_POINT_FIVE_ZERO")]
    FOUR_POINT_FIVE_ZERO,
    [Description("4.75")]
    [EnumMember(Value = "FOUR_POINT_SEVEN_FIVE")]
    FOUR_POINT_SEVEN_FIVE,
    [Description("5.00")]
    [EnumMember(Value = "FIVE_POINT_ZERO_ZERO")]
    FIVE_POINT_ZERO_ZERO,
    [Description("5.25")]
    [EnumMember(Value = "FIVE_POINT_TWO_FIVE")]
    FIVE_POINT_TWO_FIVE,
    [Description("5.50")]
    [EnumMember(Value = "FIVE_POINT_FIVE_ZERO")]
    FIVE_POINT_FIVE_ZERO,
    [Description("5.75")]
    [EnumMember(Value = "FIVE_POINT_SEVEN_FIVE")]
    FIVE_POINT_SEVEN_FIVE,
    [Description("6.00")]
    [EnumMember(Value = "SIX_POINT_ZERO_ZERO")]
    SIX_POINT_ZERO_ZERO,
    [Description("6.25")]
    [EnumMember(Value = "SIX_POINT_TWO_FIVE")]
    SIX_POINT_TWO_FIVE,
    [Description("6.50")]
    [EnumMember(Value = "SIX_POINT_FIVE_ZERO")]
    SIX_POINT_FIVE_ZERO,
    [Description("6.75")]
    [EnumMember(Value = "SIX_POINT_SEVEN_FIVE")]
    SIX_POINT_SEVEN_FIVE,
    [Description("7.00")]
    [EnumMember(Value = "SEVEN_POINT_ZERO_ZERO")]
    SEVEN_POINT_ZERO_ZERO,
    [Description("7.25")]
    [EnumMember(Value = "SEVEN_POINT_TWO_FIVE")]
    SEVEN_POINT_TWO_FIVE,
    [Description("7.50")]
    [EnumMember(Value = "SEVEN_POINT_FIVE_ZERO")]
    SEVEN_POINT_FIVE_ZERO,
    [Description("7.75")]
    [EnumMember(Value = "SEVEN_POINT_SEVEN_FIVE")]
    SEVEN_POINT_SEVEN_FIVE,
    /// <summary>
    /// As the last member, this has integer value 27 and the highest markup, 8.00. Appending new
    /// members after it leaves all earlier integers unchanged.
    /// </summary>
    [Description("8.00")]
    [EnumMember(Value = "EIGHT_POINT_ZERO_ZERO")]
    EIGHT_POINT_ZERO_ZERO
}
