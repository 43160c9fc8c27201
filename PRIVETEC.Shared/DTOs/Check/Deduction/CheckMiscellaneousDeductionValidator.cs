/*
 * Checks a miscellaneous deduction according to its mode: in amount mode Amount must be set and
 * above zero, in percent mode Percent must be set, above 0 and at most 100, and the rules for the
 * other mode pass. ValidateValue runs the rules for one named property and returns only the
 * messages.
 */
using FluentValidation;

namespace PRIVETEC.Shared.DTOs.Check.Deduction;

public class CheckMiscellaneousDeductionValidator : AbstractValidator<CheckMiscellaneous>
{
    public const string AMOUNT_REQUIRED = "Amount is required";
    public const string PERCENT_REQUIRED = "Percent is required";
    public const string TOTAL_AMOUNT_INVALID = "Annual Deduction Cap cannot be less than deduction amount";
    public const string AMOUNT_INVALID = "Amount cannot be negative";
    public const string PERCENT_INVALID = "Percent must be between 0% and 100%";

    public CheckMiscellaneousDeductionValidator()
    {
        RuleFor(x => x)
            .Must(x => x is { ShowAmount: true, Amount: not null } || x is { ShowAmount: false })
            .WithMessage(AMOUNT_REQUIRED);

        RuleFor(x => x)
            .Must(x => x is { ShowAmount: false, Percent: not null } || x.ShowAmount == true)
            .WithMessage(PERCENT_REQUIRED);

        // A null Amount in amount mode fails both this rule and the required rule above.
        RuleFor(x => x).Must(x =>
                x is { ShowAmount: true, Amount: > 0 } || x.ShowAmount == false)
            .WithMessage(AMOUNT_INVALID);

        RuleFor(x => x).Must(x => x is { ShowAmount: false, Percent: > 0 and <= 100 }
                                  || x is { ShowAmount: true })
            .WithMessage(PERCENT_INVALID);

        // In amount mode TotalAmount must be at least 1, so null fails; in percent mode it may be
        // null or at least 1, so 0.5 fails in either mode.
        RuleFor(x => x).Must(x => x is { ShowAmount: false, TotalAmount: >= 1 } ||
                                  x is { ShowAmount: true, TotalAmount: >= 1 } ||
                                  x is { ShowAmount: false, TotalAmount: null }
        ).WithMessage(TOTAL_AMOUNT_INVALID);
    }

    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(
            ValidationContext<CheckMiscellaneous>.CreateWithOptions((CheckMiscellaneous)model,
                x => x.IncludeProperties(propertyName)));
        return result.IsValid
            ? []
            : result.Errors.Select(e => e.ErrorMessage);
    };
}
