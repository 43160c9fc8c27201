/*
 * Carries the merchant's sales volume and acceptance-mix figures. A new instance defaults to USD
 * funding and an empty customer service phone. Most numeric fields go through the custom nullable
 * converters named on them. Several JSON names differ from the property names, for example
 * highestTicketFrequency for HighestTicketAnnualFrequency. TotalAcceptance is never serialized and
 * exists only for validation.
 */
using PRIVETEC.Shared.Enums.PAPI;
using PRIVETEC.Shared.JsonConverters;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class FinancialInfo
    {
        public FinancialInfo()
        {
            FundingCurrency = Currency.USD;
            CustomerServicePhone = new Phone();
        }
        [Required]
        public Currency FundingCurrency { get; set; }

        [Required]
        [JsonConverter(typeof(JsonNullableDecimalStringConverter))]
        public decimal? AnnualRevenue { get; set; }

        [Required]
        [JsonConverter(typeof(JsonNullableDecimalStringConverter))]
        [JsonPropertyName("highestTicketAmount")]
        public decimal? HighestTicketAmount { get; set; }

        [Required]
        [JsonConverter(typeof(JsonNullableDecimalStringConverter))]
        public decimal? AvgSaleAmount { get; set; }

        [Required]
        [JsonConverter(typeof(JsonNullableIntStringConverter))]
        public int? MonthlyCardSales { get; set; }

        [Required]
        [JsonPropertyName("highestTicketFrequency")]
        public int? HighestTicketAnnualFrequency { get; set; }

        [Required]
        [JsonConverter(typeof(JsonNullableDoubleStringConverter))]
        public double? CardPresentAcceptancePercent { get; set; }

        [Required]
        [JsonConverter(typeof(JsonNullableDoubleStringConverter))]
        public double? InternetAcceptancePercent { get; set; }

        [Required]
        [JsonConverter(typeof(JsonNullableDoubleStringConverter))]
        [JsonPropertyName("motoAcceptancePercent")]
        public double? MOTOAcceptancePercent { get; set; }

        [Required]
        public Phone CustomerServicePhone { get; set; }


        /// <summary>
        /// The Range(100, 100) rule means the three channel percentages must sum to exactly 100. A
        /// missing percentage counts as 0 through GetValueOrDefault. For example, 70 card present,
        /// 20 internet and 10 MOTO gives 100 and passes, while 70 and 20 with MOTO null gives 90
        /// and fails.
        /// </summary>
        [JsonIgnore]
        [Range(100, 100)]
        public double? TotalAcceptance
        {
            get
            {
                return CardPresentAcceptancePercent.GetValueOrDefault() + InternetAcceptancePercent.GetValueOrDefault() + MOTOAcceptancePercent.GetValueOrDefault();
            }
        }
    }
}
