/*
 * Which party pays a tax, company or employee in JSON, labeled with the short forms ER and EE.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckTaxPayer
{
  [EnumMember(Value = "company")]
  [Description("ER")]
  Company,
  [EnumMember(Value = "employee")]
  [Description("EE")]
  Employee,
}
