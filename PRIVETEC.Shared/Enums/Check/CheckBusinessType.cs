/*
 * Company legal structures as sent in JSON, such as c_corporation for CCorporation, each with a
 * display label. Default numbering runs from LLC at 0 to SoleProprietorship at 4.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckBusinessType
{
  [EnumMember(Value = "llc")]
  [Description("Limitied Liability Company (LLC)")]
  LLC,
  [EnumMember(Value = "partnership")]
  [Description("Partnership")]
  Partnership,
  [EnumMember(Value = "c_corporation")]
  [Description("C Corporation")]
  CCorporation,
  [EnumMember(Value = "s_corporation")]
  [Description("S Corporation")]
  SCorporation,
  [EnumMember(Value = "sole_proprietorship")]
  [Description("Sole Proprietorship")]
  SoleProprietorship,
}
