/*
 * Earning rate basis, hourly or annually in JSON, with no Description label.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckEarningPeriod
{
  [EnumMember(Value = "hourly")]
  Hourly,
  [EnumMember(Value = "annually")]
  Annually,
}
