/*
 * Supplemental tax calculation method, flat or aggregate in JSON, with no labels.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckSupplementalTaxCalcMethod
{
  [EnumMember(Value = "flat")]
  Flat,
  [EnumMember(Value = "aggregate")]
  Aggregate,
}
