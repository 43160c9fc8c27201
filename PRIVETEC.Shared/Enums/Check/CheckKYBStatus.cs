/*
 * Review states for the KYB check: not_initiated, in_review and denied, plus two approval states
 * named for four-day and two-day windows. Each state carries a JSON string and a label.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckKYBStatus
{
  [EnumMember(Value = "not_initiated")]
  [Description("Not Initiated")]
  NotInitiated,
  [EnumMember(Value = "in_review")]
  [Description("In Review")]
  InReview,
  [EnumMember(Value = "denied")]
  [Description("Denied")]
  Denied,
  [EnumMember(Value = "four_day_approved")]
  [Description("Four Day Approved")]
  FourDayApproved,
  [EnumMember(Value = "two_day_approved")]
  [Description("Two Day Approved")]
  TwoDayApproved,
}
