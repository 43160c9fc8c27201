/*
 * Lists card brands and networks, each read and written in JSON through its upper-case EnumMember
 * string, which matches the member name, and shown through a Description label. Values follow
 * position from VISA at 0 to UNIONPAY_DEBIT at 31. VISA is therefore the default, and inserting a
 * member mid-list renumbers every later member without changing its JSON text.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum CardType
{
    [Description("Visa")]
    [EnumMember (Value = "VISA")]
    VISA,
    [Description("Mastercard")]
    [EnumMember (Value = "MASTERCARD")]
    MASTERCARD,
    /// <summary>
    /// VISA_ELECTRON, VISA_DEBIT and VPAY follow VISA as separate members, so a card reported under
    /// one of them is not equal to VISA.
    /// </summary>
    [Description("Visa Electron")]
    [EnumMember (Value = "VISA_ELECTRON")]
    VISA_ELECTRON,
    [Description("Visa Debit")]
    [EnumMember (Value = "VISA_DEBIT")]
    VISA_DEBIT,
    [Description("VPay")]
    [EnumMember (Value = "VPAY")]
    VPAY,
    /// <summary>
    /// There are three Maestro members: MASTERCARD_MAESTRO at 5, UK_DOMESTIC_MAESTRO at 9 and plain
    /// MAESTRO at 24, each with its own wire string.
    /// </summary>
    [Description("Mastercard Maestro")]
    [EnumMember (Value = "MASTERCARD_MAESTRO")]
    MASTERCARD_MAESTRO,
    [Description("Mastercard Debit")]
    [EnumMember (Value = "MASTERCARD_DEBIT")]
    MASTERCARD_DEBIT,
    [Description("American Express")]
    [EnumMember (Value = "AMERICAN_EXPRESS")]
    AMERICAN_EXPRESS,
    [Description("Diners")]
    [EnumMember (Value = "DINERS")]
    DINERS,
    [Description("Uk Domestic Maestro")]
    [EnumMember (Value = "UK_DOMESTIC_MAESTRO")]
    UK_DOMESTIC_MAESTRO,
    [Description("JCB")]
    [EnumMember (Value = "JCB")]
    JCB,
    /// <summary>
    /// UNIONPAY_CREDIT is 11 while UNIONPAY_DEBIT is the last member at 31, so the two are not
    /// adjacent in numeric order.
    /// </summary>
    [Description("Unionpay Credit")]
    [EnumMember (Value = "UNIONPAY_CREDIT")]
    UNIONPAY_CREDIT,
    [Description("Discover")]
    [EnumMember (Value = "DISCOVER")]
    DISCOVER,
    [Description("Solo")]
    [EnumMember (Value = "SOLO")]
    SOLO,
    [Description("Domestic Credit")]
    [EnumMember (Value = "DOMESTIC_CREDIT")]
    DOMESTIC_CREDIT,
    [Description("Domestic Debit")]
    [EnumMember (Value = "DOMESTIC_DEBIT")]
    DOMESTIC_DEBIT,
    [Description("S4b Credit")]
    [EnumMember (Value = "S4B_CREDIT")]
    S4B_CREDIT,
    [Description("S4b Debit")]
    [EnumMember (Value = "S4B_DEBIT")]
    S4B_DEBIT,
    /// <summary>
    /// PIN_DEBIT is 18, and the members after it up to UNIONPAY_DEBIT take 19 to 31 in order.
    /// </summary>
    [Description("Pin Debit")]
    [EnumMember (Value = "PIN_DEBIT")]
    PIN_DEBIT,
    [Description("Accel Exchange")]
    [EnumMember (Value = "ACCEL_EXCHANGE")]
    ACCEL_EXCHANGE,
    [Description("AFFN")]
    [EnumMember (Value = "AFFN")]
    AFFN,
    [Description("Alaska Option")]
    [EnumMember (Value = "ALASKA_OPTION")]
    ALASKA_OPTION,
    [Description("CU24")]
    [EnumMember (Value = "CU24")]
    CU24,
    [Description("interlink")]
    [EnumMember (Value = "INTERLINK")]
    INTERLINK,
    [Description("Maestro")]
    [EnumMember (Value = "MAESTRO")]
    MAESTRO,
    [Description("NETS")]
    [EnumMember (Value = "NETS")]
    NETS,
    [Description("NYCE")]
    [EnumMember (Value = "NYCE")]
    NYCE,
    [Description("POSD")]
    [EnumMember (Value = "POSD")]
    POSD,
    [Description("Pulse")]
    [EnumMember (Value = "PULSE")]
    PULSE,
    [Description("Shazam")]
    [EnumMember (Value = "SHAZAM")]
    SHAZAM,
    [Description("Star explore")]
    [EnumMember (Value = "STAR_EXPLORE")]
    STAR_EXPLORE,
    [Description("unionpay debit")]
    [EnumMember (Value = "UNIONPAY_DEBIT")]
    UNIONPAY_DEBIT
}
