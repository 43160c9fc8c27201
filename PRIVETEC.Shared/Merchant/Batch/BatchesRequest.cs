/*
 * Batch filter with business and merchant IDs, batch type, an optional date window and an amount
 * range. The DateTime forms come from the date fields through ToDateTimeZeroed and are null when
 * the date is null. Validation runs through a validator that each instance creates for itself.
 */
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Enums.Garridex;
using FluentValidation;
using FluentValidation.Results;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Merchant.Batch;

public class BatchesRequest : IValidatable, IHasValidator<BatchesRequestValidator>
{
    public List<Guid?> BusinessPIds { get; set; } = [];
    public List<string> MerchantIds { get; set; } = [];

    public BatchType? BatchType { get; set; }
    public DateOnly? BatchDateAfter { get; set; }
    public DateOnly? BatchDateBefore { get; set; }
    public decimal? MinimumAmount { get; set; }
    public decimal? MaximumAmount { get; set; }

    [JsonIgnore]
    public DateTime? BatchDateTimeAfter => BatchDateAfter?.ToDateTimeZeroed();
    [JsonIgnore]
    public DateTime? BatchDateTimeBefore => BatchDateBefore?.ToDateTimeZeroed();

    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);

    [JsonIgnore]
    public BatchesRequestValidator Validator { get; } = new BatchesRequestValidator();
}
