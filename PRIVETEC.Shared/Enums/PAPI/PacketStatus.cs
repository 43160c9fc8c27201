using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// Status of a whole document packet (SignerStatusResponse). No value is named by the portal's code; values come from the boarding service.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum PacketStatus
{
}
