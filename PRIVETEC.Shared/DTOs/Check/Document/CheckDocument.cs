using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.JsonConverters;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Document;

/// <summary>
/// Fields shared by every provider document type.
/// </summary>
public class CheckDocument
{
    #region General

    [JsonPropertyName("id")]
    public string? DocumentId { get; set; }


    [JsonPropertyName("category")]
    public CheckDocumentCategory Category { get; set; }


    [JsonPropertyName("label")]
    public string? Label { get; set; }


    [JsonPropertyName("jurisdiction")]
    public string? Jurisdiction { get; set; }


    /// <summary>
    /// Not nullable, so a missing "year" reads as zero.
    /// </summary>
    [JsonPropertyName("year")]
    public int Year { get; set; }


    /// <summary>
    /// The date when the document was filed, not the date when we downloaded it.
    /// </summary>
    [JsonPropertyName("filed_on")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime FiledOn { get; set; }

    #endregion
}
