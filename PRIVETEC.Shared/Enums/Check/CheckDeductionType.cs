/*
 * Deduction kinds, miscellaneous or child_support in JSON, each with a display label.
 * Miscellaneous is 0 and ChildSupport is 1.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckDeductionType
{
  [EnumMember(Value = "miscellaneous")]
  [Description("Miscellaneous")]
  Miscellaneous,
  [EnumMember(Value = "child_support")]
  [Description("Child Support")]
  ChildSupport,
}
