/*
 * Pairs a request that raises a preauthorized amount with its FluentValidation validator. Each
 * request builds its own validator, and both of those members carry JsonIgnore so they stay out of
 * serialized JSON.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Merchant.Preauth;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Preauth;

public class PreauthIncrementRequest : IHasValidator<PreauthIncrementRequestValidator>, IValidatable
{
    public Guid? TerminalPId { get; set; }
    public string TransactionId { get; set; } = null!;
    public decimal Amount { get; set; }

    /// <summary>
    /// Every read runs a full validation again, so keep the result if it is needed more than once.
    /// </summary>
    [JsonIgnore]
    public FluentValidation.Results.ValidationResult ValidationResult => Validator.Validate(this);

    [JsonIgnore]
    public PreauthIncrementRequestValidator Validator { get; } = new PreauthIncrementRequestValidator();
}

public class PreauthIncrementRequestValidator : FluentValidation.AbstractValidator<PreauthIncrementRequest>
{
    public PreauthIncrementRequestValidator()
    {
        // Amount is a non-nullable decimal, so an unset request holds 0 and fails this rule, while
        // 0.01 passes.
        RuleFor(x => x.Amount)
            .Must(x => x > 0)
            .WithMessage("Amount must be greater than 0");
    }

    /// <summary>
    /// Runs only the rules of the named property. A valid result yields an empty array.
    /// </summary>
    public Func<PreauthIncrementRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(ValidationContext<PreauthIncrementRequest>.CreateWithOptions(model, x => x.IncludeProperties(propertyName)));
        if (result.IsValid)
            return Array.Empty<string>();
        return result.Errors.Select(e => e.ErrorMessage);
    };
}
