/*
 * Extends the shared document fields with a company identifier, a free-text description and a
 * quarter, each under its snake_case JSON key.
 */
using PRIVETEC.Shared.Enums;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Document;

public class CheckCompanyTaxDocument : CheckDocument
{
    #region Properties

    [JsonPropertyName("company")]
    public string? CompanyId { get; set; }


    [JsonPropertyName("description")]
    public string? Description { get; set; }


    [JsonPropertyName("quarter")]
    public Quarter Quarter { get; set; }

    #endregion
}
