/*
 * Names currency groups keyed to USD or CAD. The JSON form is the upper-case EnumMember text, not
 * the mixed-case member name, and Description gives a display label.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CurrencyGroup
{
    [Description("Five USD DCC Currencies")]
    [EnumMember (Value = "FIVE_USD_DCC_CURRENCIES")]
    Five_USD_DCC_Currencies,
    [Description("ALL USD DCC Currencies")]
    [EnumMember (Value = "ALL_USD_DCC_CURRENCIES")]
    ALL_USD_DCC_Currencies,
    [Description("All CAD DCC Currencies")]
    [EnumMember (Value = "ALL_CAD_DCC_CURRENCIES")]
    All_CAD_DCC_Currencies
}
