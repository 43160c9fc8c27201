/*
 * HSA contribution limit tier, single or family in JSON, without display labels.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckHSAContributionLimit
{
  [EnumMember(Value = "single")]
  Single,
  [EnumMember(Value = "family")]
  Family,
}
