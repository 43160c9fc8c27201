/*
 * Lease pricing for one plan. The alternate price is required and passes through the custom
 * nullable decimal converter.
 */
using PRIVETEC.Shared.JsonConverters;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class LeaseDetails
    {
        [Required]
        [JsonConverter(typeof(JsonNullableDecimalStringConverter))]
        public decimal? AlternatePrice { get; set; }

        public string? PricingPlan { get; set; }
    }
}
