/*
 * Maps lease details under the JSON key PP315. The constructor creates that entry, so it is
 * non-null by default.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class LeaseDetailsMap
    {
        public LeaseDetailsMap()
        {
            PP315 = new LeaseDetails();
        }
        [JsonPropertyName("PP315")]
        public LeaseDetails? PP315 { get; set; }
    }
}
