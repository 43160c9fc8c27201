/*
 * Defines the payroll status values and the lowercase strings each one is written as and read from
 * in JSON.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;

namespace PRIVETEC.Shared.Enums.Check;

/// <summary>
/// Any status string outside these seven fails to deserialize.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckPayrollStatus
{
  [EnumMember(Value = "draft")]
  Draft,
  [EnumMember(Value = "pending")]
  Pending,
  [EnumMember(Value = "processing")]
  Processing,
  [EnumMember(Value = "paid")]
  Paid,
  /// <summary>
  /// The JSON string adds an underscore, so it differs from the member name by more than letter
  /// case.
  /// </summary>
  [EnumMember(Value = "partially_paid")]
  PartiallyPaid,
  [EnumMember(Value = "failed")]
  Failed,
  [EnumMember(Value = "void")]
  Void,
}
