using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// Signing status of one signer in a document packet (SignerStatusResponse). No value is named by the portal's code; values come from the boarding service.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum SignerStatus
{
}
