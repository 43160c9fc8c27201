/*
 * Carries one child-support deduction order to and from JSON under snake_case keys, with the issue
 * date read and written through the check date converter. ValidationResult runs the attached
 * validator against the current values on every read, and neither it nor the validator is
 * serialized. Copy duplicates the data properties into a new instance, which builds its own
 * validator.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.JsonConverters;
using FluentValidation.Results;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Deduction;

public class CheckChildSupport
{
    #region Methods

    public CheckChildSupport Copy()
    {
        return new CheckChildSupport
        {
            ExternalId = ExternalId,
            Agency = Agency,
            FipsCode = FipsCode,
            IssueDate = IssueDate,
            Amount = Amount,
            MaxPercent = MaxPercent
        };
    }

    #endregion



    #region Properties

    [JsonIgnore]
    public CheckChildSupportDeductionValidator Validator { get; } = new();


    [JsonIgnore] public ValidationResult ValidationResult { get => Validator.Validate(this); }


    [JsonPropertyName("external_id")]
    public string? ExternalId { get; set; }


    [JsonPropertyName("agency")]
    public USState? Agency { get; set; }


    [JsonPropertyName("fips_code")]
    public string? FipsCode { get; set; }


    [JsonPropertyName("issue_date")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime? IssueDate { get; set; }

    #endregion



    #region Amount Properties

    [JsonPropertyName("amount")]
    public decimal? Amount { get; set; }


    [JsonPropertyName("max_percent")]
    public double? MaxPercent { get; set; }

    #endregion
}
