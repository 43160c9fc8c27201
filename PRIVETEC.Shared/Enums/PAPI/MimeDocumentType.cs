using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI;

/// <summary>
/// Type of an uploaded document; PDF or TIFF are the only acceptable values. Description is the MIME type listed as an upload input's accepted types (FileUtils).
/// </summary>
[JsonConverter(typeof(JsonStringEnumMemberConverter))]
public enum MimeDocumentType
{
    [EnumMember(Value = "PDF")]
    [Description("application/pdf")]
    PDF,
    [EnumMember(Value = "TIFF")]
    [Description("image/tiff")]
    TIFF,
}
