/*
 * Contractor kind, individual or business on the wire, with no Description labels attached.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;


namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckContractorType
{
  [EnumMember(Value = "individual")]
  Individual,
  [EnumMember(Value = "business")]
  Business,
}
