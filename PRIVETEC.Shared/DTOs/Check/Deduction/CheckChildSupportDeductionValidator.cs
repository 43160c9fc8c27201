/*
 * Validates a child support deduction with FluentValidation: every field must be present, the
 * amount must be above zero and the max percent must be above 0 and at most 100. ValidateValue
 * runs the same rules for one named property at a time and returns only the error messages.
 */
using PRIVETEC.Shared.Enums;
using FluentValidation;

namespace PRIVETEC.Shared.DTOs.Check.Deduction;

public class CheckChildSupportDeductionValidator : AbstractValidator<CheckChildSupport>
{
    public const string EXTERNAL_ID_REQUIRED = "External Id is required";
    public const string AGENCY_REQUIRED = "Agency is required";
    public const string ISSUE_DATE_REQUIRED = "Issue Date is required";
    public const string AMOUNT_REQUIRED = "Amount is required";
    public const string MAX_PERCENT_REQUIRED = "Max Percent is required";
    public const string AMOUNT_INVALID = "Amount cannot be negative";
    public const string PERCENT_INVALID = "Percent must be between 0% and 100%";

    public CheckChildSupportDeductionValidator()
    {
        RuleFor(x => x.ExternalId).NotNull().WithMessage(EXTERNAL_ID_REQUIRED);
        RuleFor(x => x.Agency).NotNull().WithMessage(AGENCY_REQUIRED);
        RuleFor(x => x.IssueDate).NotNull().WithMessage(ISSUE_DATE_REQUIRED);
        RuleFor(x => x.Amount).NotNull().WithMessage(AMOUNT_REQUIRED);
        RuleFor(x => x.MaxPercent).NotNull().WithMessage(MAX_PERCENT_REQUIRED);

        // A null Amount fails here as well as in the NotNull rule above, so it reports two
        // messages; zero also fails, since only values above 0 pass.
        RuleFor(x => x).Must(x => x.Amount.HasValue && x.Amount > 0)
            .WithMessage(AMOUNT_INVALID);

        RuleFor(x => x).Must(x =>
            x.MaxPercent is > 0 and <= 100).WithMessage(PERCENT_INVALID);
    }

    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(
            ValidationContext<CheckChildSupport>.CreateWithOptions((CheckChildSupport)model,
                x => x.IncludeProperties(propertyName)));
        return result.IsValid
            ? []
            : result.Errors.Select(e => e.ErrorMessage);
    };
}
