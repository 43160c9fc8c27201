/*
 * Payroll kinds, sent in JSON as regular, off_cycle or amendment.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckPayrollType
{
  [EnumMember(Value = "regular")]
  [Description("Regular")]
  Regular,
  [EnumMember(Value = "off_cycle")]
  [Description("Off-Cycle")]
  OffCycle,
  /// <summary>
  /// The wire value is amendment, while both the member and its label say Adjustment.
  /// </summary>
  [EnumMember(Value = "amendment")]
  [Description("Adjustment")]
  Adjustment
}
