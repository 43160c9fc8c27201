using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// Type of a coded boarding status message (BoardingStatusMessage.TypeCode). No value is named by the portal's code; values come from the boarding service.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum MessageTypeCode
{
}
