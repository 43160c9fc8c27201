/*
 * Holds dynamic currency conversion terms. The rebate percent and mark-up are required, while the
 * currency group and registration fee are optional. The numeric fields are read and written
 * through the custom nullable converters named on them.
 */
using PRIVETEC.Shared.Enums.PAPI;
using PRIVETEC.Shared.JsonConverters;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class DynamicCurrencyConversion
    {
        [Required]
        [JsonConverter(typeof(JsonNullableDoubleStringConverter))]
        public double? RebatePercent { get; set; }

        [Required]
        public DCCMarkUp? MarkUp { get; set; }

        public CurrencyGroup? CurrencyGroup { get; set; }

        [JsonConverter(typeof(JsonNullableDecimalStringConverter))]
        public decimal? RegistrationFee { get; set; }

    }
}
