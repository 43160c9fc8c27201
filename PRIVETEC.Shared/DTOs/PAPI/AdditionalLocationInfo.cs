/*
 * Holds CentralMID, serialized as "centralMid", a legal name limited to 50 characters, and a tax
 * id.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class AdditionalLocationInfo
    {
        [JsonPropertyName("centralMid")]
        public string CentralMID { get; set; }

        [MaxLength(50)]
        public string CentralLegalName { get; set; }

        public string CentralTaxId { get; set; }
    }
}
