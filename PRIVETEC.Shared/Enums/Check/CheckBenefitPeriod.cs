/*
 * Benefit period with a single member, Monthly, written to JSON as the string monthly.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckBenefitPeriod
{
  [EnumMember(Value = "monthly")]
  [Description("Monthly")]
  Monthly,
}
