/*
 * Describes one earning line of a payroll item in snake_case JSON, with data-annotation rules, a
 * metadata object holding the pay rate as text, and helpers that classify the earning type.
 * Optional fields that are null are left out of written JSON.
 */
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.Responses.Check;
using PRIVETEC.Shared.Validators;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Payroll
{
    public class CheckEarning
    {
        /// <summary>
        /// Metadata is created here so the PayRate setter can write into a fresh instance without a
        /// null check.
        /// </summary>
        public CheckEarning()
        {
            Metadata = new CheckEarningMetadata();
        }

        [Required]
        [JsonPropertyName("workplace")]
        public string Workplace { get; set; }

        /// <summary>
        /// RequiredIf links the requirement on Type to EarningCode, with null as the compared
        /// value.
        /// </summary>
        [RequiredIf(nameof(EarningCode), null, ErrorMessage = "Earnings type is required")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [JsonPropertyName("type")]
        public CheckEarningType? Type { get; set; }

        [Required(ErrorMessage = "Amount is required")]
        [JsonPropertyName("amount")]
        public decimal? Amount { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [JsonPropertyName("hours")]
        public decimal? Hours { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [JsonPropertyName("earning_code")]
        public string? EarningCode { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [JsonPropertyName("earning_rate")]
        public string? EarningRate { get; set; }

        [JsonPropertyName("description")]
        public string? Description { get; set; }

        [JsonPropertyName("metadata")]
        public CheckEarningMetadata Metadata { get; set; }

        [JsonIgnore]
        public decimal? PayRate
        {
            get
            {
                // The stored rate is hidden for any Type whose Category is not "Hourly", so a rate
                // set on a salaried earning reads back as null.
                if (Type.Category() != "Hourly") return null;

                return Utilities.Conversions.TryStringToDecimal(Metadata?.PayRate);
            }
            set
            {
                // Writes regardless of Type, and throws if Metadata has been set to null.
                Metadata!.PayRate = value.ToString();
            }
        }

        [JsonIgnore]
        public bool IsHourlyType => WageCalculator.IsEarningTypeHourly(Type);

        [JsonIgnore]
        public bool IsSalaryType => Type == CheckEarningType.Salaried;

        /// <summary>
        /// Copies every field, giving Metadata its own copy so edits to one earning's rate do not
        /// touch the other.
        /// </summary>
        public CheckEarning Copy()
        {
            return new()
            {
                Workplace = Workplace,
                Type = Type,
                Amount = Amount,
                Hours = Hours,
                EarningCode = EarningCode,
                EarningRate = EarningRate,
                Description = Description,
                Metadata = Metadata?.Copy(),
            };
        }
    }
}
