/*
 * Extends the shared document fields with the owning company's identifier, carried under the JSON
 * key company.
 */
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Document;

public class CheckCompanyAuthorizationDocument : CheckDocument
{
    #region Properties

    [JsonPropertyName("company")]
    public string? CompanyId { get; set; }

    #endregion
}
