/*
 * Enumerates 38 terminal service options numbered 0 to 37 with no gaps. Each has an uppercase wire
 * name that matches its identifier and a readable label from Description. The converter attribute
 * makes JSON carry those wire names instead of numbers, so renaming an EnumMember value changes
 * the JSON form. The explicit numbers keep stored integers stable when members are added.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// The type is not marked as flags and its values are sequential, so members cannot be combined
/// with bitwise or. For example, NO_SERVER_PROMPT (3) | NO_SIGNATURE (4) gives 7, which reads back
/// as TERMINAL_AUTO_CLOSE. A set of options has to be held as a collection.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum TerminalServiceType {
    /// <summary>
    /// Zero is the default, so an unassigned TerminalServiceType field reads as QUICK_CLOSE rather
    /// than as no option.
    /// </summary>
    [EnumMember(Value = "QUICK_CLOSE")]
    [Description("Quick Close")]
    QUICK_CLOSE = 0,

    [EnumMember(Value = "QUICK_STAY")]
    [Description("Quick Stay")]
    QUICK_STAY = 1,

    [EnumMember(Value = "STORE_AND_FORWARD")]
    [Description("Store and Forward")]
    STORE_AND_FORWARD = 2,

    [EnumMember(Value = "NO_SERVER_PROMPT")]
    [Description("No Server Prompt")]
    NO_SERVER_PROMPT = 3,

    [EnumMember(Value = "NO_SIGNATURE")]
    [Description("No Signature")]
    NO_SIGNATURE = 4,

    [EnumMember(Value = "NO_TIP")]
    [Description("No Tip")]
    NO_TIP = 5,

    [EnumMember(Value = "CONTACTLESS")]
    [Description("Contactless")]
    CONTACTLESS = 6,

    [EnumMember(Value = "TERMINAL_AUTO_CLOSE")]
    [Description("Terminal Auto Close")]
    TERMINAL_AUTO_CLOSE = 7,

    [EnumMember(Value = "CLERK_PROMPT")]
    [Description("Clerk Prompt")]
    CLERK_PROMPT = 8,

    [EnumMember(Value = "CUSTOM_FOOTER")]
    [Description("Custom Footer")]
    CUSTOM_FOOTER = 9,

    [EnumMember(Value = "CASH_BACK_PIN_DEBIT")]
    [Description("Cash Back Pin Debit")]
    CASH_BACK_PIN_DEBIT = 10,

    [EnumMember(Value = "TIP_FUNCTION_WAITER")]
    [Description("Tip Function Waiter")]
    TIP_FUNCTION_WAITER = 11,

    [EnumMember(Value = "TIP_FUNCTION_CASHIER")]
    [Description("Tip Function Cashier")]
    TIP_FUNCTION_CASHIER = 12,

    [EnumMember(Value = "FINE_DINING")]
    [Description("Fine Dining")]
    FINE_DINING = 13,

    [EnumMember(Value = "BAR_TAB")]
    [Description("Bar Tab")]
    BAR_TAB = 14,

    [EnumMember(Value = "ADJUST_ALLOWED")]
    [Description("Adjust Allowed")]
    ADJUST_ALLOWED = 15,

    /// <summary>
    /// A label may differ from its wire name in case and spacing, as "Chip and Pin" differs from
    /// CHIP_AND_PIN. Only the EnumMember value takes part in JSON, so editing a label leaves the
    /// JSON form unchanged.
    /// </summary>
    [EnumMember(Value = "CHIP_AND_PIN")]
    [Description("Chip and Pin")]
    CHIP_AND_PIN = 16,

    [EnumMember(Value = "DCC_QUOTE")]
    [Description("DCC Quote")]
    DCC_QUOTE = 17,

    [EnumMember(Value = "ENGINEER_VISIT")]
    [Description("Engineer Visit")]
    ENGINEER_VISIT = 18,

    [EnumMember(Value = "MANUAL_PAN_ENTRY")]
    [Description("Manual Pan Entry")]
    MANUAL_PAN_ENTRY = 19,

    [EnumMember(Value = "REFUND_PASS_REQ")]
    [Description("Refund Pass Req")]
    REFUND_PASS_REQ = 20,

    [EnumMember(Value = "SUPPRESS_AUDRPT")]
    [Description("Suppress Audrpt")]
    SUPPRESS_AUDRPT = 21,

    [EnumMember(Value = "SUPRESS_REFTRANS")]
    [Description("Supress Reftrans")]
    SUPRESS_REFTRANS = 22,

    [EnumMember(Value = "COURIER_INSTALL")]
    [Description("Courier Install")]
    COURIER_INSTALL = 23,

    [EnumMember(Value = "PREMIUM_INSTALL")]
    [Description("Premium Install")]
    PREMIUM_INSTALL = 24,

    [EnumMember(Value = "NO_MENU")]
    [Description("No Menu")]
    NO_MENU = 25,

    [EnumMember(Value = "BASIC_MENU")]
    [Description("Basic Menu")]
    BASIC_MENU = 26,

    [EnumMember(Value = "PREMIUM_MENU")]
    [Description("Premium Menu")]
    PREMIUM_MENU = 27,

    [EnumMember(Value = "ENLARGE_TERMINAL_FONT")]
    [Description("Enlarge Terminal Font")]
    ENLARGE_TERMINAL_FONT = 28,

    [EnumMember(Value = "WIDEN_TERMINAL_COLUMNS")]
    [Description("Widen Terminal Columns")]
    WIDEN_TERMINAL_COLUMNS = 29,

    [EnumMember(Value = "REMOVE_DETAIL_REPORT")]
    [Description("Remove Detail Report")]
    REMOVE_DETAIL_REPORT = 30,

    [EnumMember(Value = "PROMPT_TIPS_GUIDELINE")]
    [Description("Prompt Tips Guideline")]
    PROMPT_TIPS_GUIDELINE = 31,

    [EnumMember(Value = "GATECONEX_2_ENABLED")]
    [Description("Gateconex 2 Enabled")]
    GATECONEX_2_ENABLED = 32,

    [EnumMember(Value = "MASTERCARD_SECURE_CODE")]
    [Description("Mastercard Secure Code")]
    MASTERCARD_SECURE_CODE = 33,

    [EnumMember(Value = "VERIFIED_BY_VISA")]
    [Description("Verified By VISA")]
    VERIFIED_BY_VISA = 34,

    [EnumMember(Value = "COURIER_DELIVERY")]
    [Description("Courier Delivery")]
    COURIER_DELIVERY = 35,

    [EnumMember(Value = "CASHLESS_PROGRAM")]
    [Description("Cashless Program")]
    CASHLESS_PROGRAM = 36,

    /// <summary>
    /// This is the highest value, 37; a member appended after it would take 38 to keep the
    /// numbering contiguous.
    /// </summary>
    [EnumMember(Value = "ENABLE_BLIK")]
    [Description("Enable BLIK")]
    ENABLE_BLIK = 37,
}
