/*
 * Implementation progress, held as the JSON strings needs_attention, in_review and completed, each
 * with a label.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckImplementationStatus
{
  [EnumMember(Value = "needs_attention")]
  [Description("Needs Attention")]
  NeedsAttention,
  [EnumMember(Value = "in_review")]
  [Description("In Review")]
  InReview,
  /// <summary>
  /// Here the label differs from the wire value: completed is shown as Live, not Completed.
  /// </summary>
  [EnumMember(Value = "completed")]
  [Description("Live")]
  Completed,
}
