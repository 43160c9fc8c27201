/*
 * Onboarding state as blocking, needs_attention or completed in JSON, each with a matching label.
 * Blocking is 0 and Completed is 2.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckOnboardStatus
{
  [EnumMember(Value = "blocking")]
  [Description("Blocking")]
  Blocking,
  [EnumMember(Value = "needs_attention")]
  [Description("Needs Attention")]
  NeedsAttention,
  [EnumMember(Value = "completed")]
  [Description("Completed")]
  Completed,
}
