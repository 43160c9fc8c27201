/*
 * US is the only member; XML writes it as USA, while EnumMember and the JSON converter write US,
 * so the two text forms differ.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum Country
{
    [XmlEnum("USA")]
    [EnumMember(Value = "US")]
    [Description("United States")]
    US
}
