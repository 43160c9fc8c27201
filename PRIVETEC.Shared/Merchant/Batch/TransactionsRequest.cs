/*
 * Transaction filter with business and merchant IDs, an optional date window and an amount range.
 * The JsonIgnore'd DateTime forms come from the dates through ToDateTimeZeroed and are null when a
 * date is null. Each instance holds its own validator.
 */
using PRIVETEC.Shared.Extensions;
using FluentValidation;
using FluentValidation.Results;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Merchant.Batch;

public class TransactionsRequest : IValidatable, IHasValidator<TransactionsRequestValidator>
{
    public List<Guid?> BusinessPIds { get; set; } = [];
    public List<string> MerchantIds { get; set; } = [];

    public DateOnly? TransactionDateAfter { get; set; }
    public DateOnly? TransactionDateBefore { get; set; }
    public decimal? MinimumAmount { get; set; }
    public decimal? MaximumAmount { get; set; }

    [JsonIgnore]
    public DateTime? TransactionDateTimeAfter => TransactionDateAfter?.ToDateTimeZeroed();
    [JsonIgnore]
    public DateTime? TransactionDateTimeBefore => TransactionDateBefore?.ToDateTimeZeroed();

    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);

    [JsonIgnore]
    public TransactionsRequestValidator Validator { get; } = new TransactionsRequestValidator();
}
