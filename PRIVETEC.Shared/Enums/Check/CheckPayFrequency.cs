/*
 * Pay schedule frequencies from weekly to annually, serialized as lowercase strings. No labels are
 * attached, and numbering runs from Weekly at 0 to Annually at 5.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckPayFrequency
{
  [EnumMember(Value = "weekly")]
  Weekly,
  [EnumMember(Value = "biweekly")]
  Biweekly,
  [EnumMember(Value = "semimonthly")]
  Semimonthly,
  [EnumMember(Value = "monthly")]
  Monthly,
  [EnumMember(Value = "quarterly")]
  Quarterly,
  [EnumMember(Value = "annually")]
  Annually
}
