/*
 * Base paystub fields shared by employee and contractor paystubs: payroll id, pay dates, company,
 * and the void_of and void_by strings.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.JsonConverters;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Paystub
{
    public class CheckPaystub
    {
        public CheckPaystub()
        {
            // Company starts as an empty object so it is non-null when the JSON lacks it.
            Company = new CheckCompany();
        }

        [JsonPropertyName("payroll")]
        public string? PayrollId { get; set; }

        /// <summary>
        /// Dates go through JsonCheckDateConverter instead of the default DateTime format; as
        /// non-nullable DateTime, an absent date stays DateTime.MinValue.
        /// </summary>
        [JsonConverter(typeof(JsonCheckDateConverter))]
        [JsonPropertyName("payday")]
        public DateTime Payday { get; set; }

        [JsonConverter(typeof(JsonCheckDateConverter))]
        [JsonPropertyName("period_start")]
        public DateTime PeriodStart { get; set; }

        [JsonConverter(typeof(JsonCheckDateConverter))]
        [JsonPropertyName("period_end")]
        public DateTime PeriodEnd { get; set; }

        [JsonPropertyName("company")]
        public CheckCompany Company { get; set; }

        [JsonPropertyName("void_of")]
        public string? VoidOf { get; set; }

        [JsonPropertyName("void_by")]
        public string? VoidBy { get; set; }
    }
}
