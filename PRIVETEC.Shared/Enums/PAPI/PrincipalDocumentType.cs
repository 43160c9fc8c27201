using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// Kind of identity document of a principal (DocumentaryInfo.DocumentaryType). No value is named by the portal's code; values come from the boarding service.
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum PrincipalDocumentType
{
}
