/*
 * How a payment is made: direct_deposit or manual in JSON, each with a label.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Check;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CheckPaymentMethod
{
  [EnumMember(Value = "direct_deposit")]
  [Description("Direct Deposit")]
  DirectDeposit,
  /// <summary>
  /// The wire value manual is labeled Paper Check, so the display text and the JSON differ.
  /// </summary>
  [EnumMember(Value = "manual")]
  [Description("Paper Check")]
  Manual
}
