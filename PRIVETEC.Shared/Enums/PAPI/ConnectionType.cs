/*
 * Lists connection types, sent in JSON as the EnumMember string, which matches each member name,
 * with a Description label for display.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum ConnectionType
{
    [Description("Standard IP")]
    [EnumMember (Value = "STANDARD_IP")]
    STANDARD_IP,
    [Description("Standard Dial")]
    [EnumMember (Value = "STANDARD_DIAL")]
    STANDARD_DIAL,
    [Description("Wireless")]
    [EnumMember (Value = "WIRELESS")]
    WIRELESS,
    [Description("General Radio")]
    [EnumMember (Value = "GENERAL_RADIO")]
    GENERAL_RADIO,
    [Description("Public Telenet")]
    [EnumMember (Value = "PUBLIC_TELENET")]
    PUBLIC_TELENET,
    [Description("Public Telenet IP")]
    [EnumMember (Value = "PUBLIC_TELENET_IP")]
    PUBLIC_TELENET_IP,
    /// <summary>
    /// Three Bluetooth members are told apart by suffix: BLUETOOTH_IP at 6, BLUETOOTH at 7 and
    /// BLUETOOTH_PUBLIC_TELENET at 10.
    /// </summary>
    [Description("Bluetooth IP")]
    [EnumMember (Value = "BLUETOOTH_IP")]
    BLUETOOTH_IP,
    [Description("Bluetooth")]
    [EnumMember (Value = "BLUETOOTH")]
    BLUETOOTH,
    [Description("Wifi")]
    [EnumMember (Value = "WIFI")]
    WIFI,
    /// <summary>
    /// UNKNOWN sits at 9, not 0, so an unset ConnectionType defaults to STANDARD_IP rather than
    /// UNKNOWN.
    /// </summary>
    [Description("Unknown")]
    [EnumMember (Value = "UNKNOWN")]
    UNKNOWN,
    [Description("Bluetooth Public Telenet")]
    [EnumMember (Value = "BLUETOOTH_PUBLIC_TELENET")]
    BLUETOOTH_PUBLIC_TELENET,
    [Description("PWPW")]
    [EnumMember (Value = "PWPW")]
    PWPW
}
