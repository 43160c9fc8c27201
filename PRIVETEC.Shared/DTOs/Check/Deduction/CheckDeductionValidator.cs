/*
 * Checks a whole deduction: employee, description, start date and type are required, the end date
 * may not come before the start, and the detail object present must match the type. The nested
 * detail objects are checked by their own validators, and ValidateValue runs the rules for a
 * single named property, returning only the messages.
 */
using PRIVETEC.Shared.Enums.Check;
using FluentValidation;

namespace PRIVETEC.Shared.DTOs.Check.Deduction;

public class CheckDeductionValidator : AbstractValidator<CheckDeduction>
{
    public const string EMPLOYEE_REQUIRED = "Employee is required";
    public const string DESCRIPTION_REQUIRED = "Description is required";
    public const string TYPE_REQUIRED = "Deduction Type is required";
    public const string EFFECTIVE_START_REQUIRED = "Effective Start Date is required";
    public const string EFFECTIVE_END_DATE_INVALID = "Effective End Date cannot be before Effective Start Date";
    public const string DEDUCTION_TYPE_INVALID = "Dedcution type information is invalid";

    public CheckDeductionValidator()
    {
        RuleFor(x => x.Employee).NotEmpty().WithMessage(EMPLOYEE_REQUIRED);
        RuleFor(x => x.Description).NotEmpty().WithMessage(DESCRIPTION_REQUIRED);
        RuleFor(x => x.EffectiveStart).NotNull().WithMessage(EFFECTIVE_START_REQUIRED);
        RuleFor(x => x.Type).NotNull().WithMessage(TYPE_REQUIRED);

        // Passes when there is no end date, or when both dates are set and the end is on or after
        // the start; an end date with no start fails, as does an end one day before the start.
        RuleFor(x => x)
            .Must(x => x is
            {
                EffectiveEnd: not null, EffectiveStart: not null
            } && x.EffectiveEnd >= x.EffectiveStart || x.EffectiveEnd == null)
            .WithMessage(EFFECTIVE_END_DATE_INVALID);

        // Exactly one detail object must be set, and it must match Type, so a null Type or a
        // Miscellaneous type that still carries child support data both fail.
        RuleFor(x => x)
            .Must(x => x is
                     {
                         Type: CheckDeductionType.Miscellaneous, Miscellaneous: not null, ChildSupport: null
                     }
                     || x is
                     {
                         Type: CheckDeductionType.ChildSupport, ChildSupport: not null, Miscellaneous : null
                     }
            ).WithMessage(DEDUCTION_TYPE_INVALID);

        RuleFor(x => x.Miscellaneous).SetValidator(new CheckMiscellaneousDeductionValidator());
        RuleFor(x => x.ChildSupport).SetValidator(new CheckChildSupportDeductionValidator());
    }


    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(
            ValidationContext<CheckDeduction>.CreateWithOptions((CheckDeduction)model,
                x => x.IncludeProperties(propertyName)));
        return result.IsValid
            ? []
            : result.Errors.Select(e => e.ErrorMessage);
    };
}
