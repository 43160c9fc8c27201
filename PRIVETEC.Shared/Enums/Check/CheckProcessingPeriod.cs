/*
 * Processing windows sent as four_day, two_day and one_day in JSON. The one_day member is labeled
 * Next-Day rather than One-Day.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckProcessingPeriod
{
  [EnumMember(Value = "four_day")]
  [Description("Four-Day")]
  FourDay,
  [EnumMember(Value = "two_day")]
  [Description("Two-Day")]
  TwoDay,
  [EnumMember(Value = "one_day")]
  [Description("Next-Day")]
  OneDay,
}
