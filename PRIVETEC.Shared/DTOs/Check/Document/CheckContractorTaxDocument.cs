/*
 * Extends the shared document fields with a contractor identifier and a description, plus
 * ContractorDetails, which has no JSON name attribute and holds a nested record of public id, name
 * and email.
 */
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Document;

public class CheckContractorTaxDocument : CheckDocument
{
    #region Properties

    [JsonPropertyName("contractor")]
    public string? ContractorId { get; set; }


    [JsonPropertyName("description")]
    public string? Description { get; set; }


    public Contractor? ContractorDetails { get; set; }

    #endregion



    #region Records

    public record Contractor(Guid? PublicId, string Name, string Email);

    #endregion
}
