/*
 * Groups the chargeback and retrieval delivery settings. JSON keys are the upper-case names, not
 * the property names.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class Distributions
    {
        [JsonPropertyName("CHARGEBACK")]
        public Distribution? ChargeBack { get; set; }

        [JsonPropertyName("RETRIEVAL")]
        public Distribution? Retrieval { get; set; }
    }
}
