/*
 * Holds one page of list results read from JSON: the "next" and "previous" strings beside the
 * page's items under "results".
 */
using Macross.Json.Extensions;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Models.Check
{
    public class CheckHttpListResults<T>
    {
        [JsonPropertyName("next")]
        public string Next { get; set; }

        [JsonPropertyName("previous")]
        public string Previous { get; set; }

        [JsonPropertyName("results")]
        public List<T> Results { get; set; }
    }
}
