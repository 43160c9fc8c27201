/*
 * Declares FluentValidation rules for WorkplaceDto and exposes a check for a single property. The
 * constructor sets length limits on CheckWorkplaceId and Name and requires BusinessPId. Address
 * and Settings must be non-null, and each is then handed to AddressValidator or
 * WorkplaceSettingsDtoValidator. ValidateValue runs these same rules, restricted to one property.
 */
using PRIVETEC.Shared.Addresses;
using FluentValidation;

namespace PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;

public class WorkplaceDtoValidator : AbstractValidator<WorkplaceDto>
{
    public const int WORKPLACE_ID_MAX_LENGTH = 128;
    public static readonly string WORKPLACE_ID_MAX_LENGTH_EXCEEDED = $"Workplace Id cannot be longer than {WORKPLACE_ID_MAX_LENGTH} characters";

    public const int NAME_MAX_LENGTH = 200;
    public static readonly string NAME_MAX_LENGTH_EXCEEDED = $"Name cannot be longer than {NAME_MAX_LENGTH} characters";

    public const string BUSINESS_REQUIRED = "Business is required";
    public const string NAME_REQUIRED = "First name is required";
    public const string ADDRESS_REQUIRED = "Address is required";
    public const string SETTINGS_REQUIRED = "Settings is required";

    public WorkplaceDtoValidator()
    {
        // MaximumLength passes a null id, so the id is optional, and only values over 128
        // characters fail.
        RuleFor(x => x.CheckWorkplaceId)
            .MaximumLength(WORKPLACE_ID_MAX_LENGTH).WithMessage(WORKPLACE_ID_MAX_LENGTH_EXCEEDED);

        RuleFor(x => x.BusinessPId)
            .NotNull().WithMessage(BUSINESS_REQUIRED);

        // NotEmpty rejects null, empty and whitespace-only names before the 200-character limit is
        // checked.
        RuleFor(x => x.Name)
            .NotEmpty().WithMessage(NAME_REQUIRED)
            .MaximumLength(NAME_MAX_LENGTH).WithMessage(NAME_MAX_LENGTH_EXCEEDED);

        // When Address is null, only the required message is reported, because FluentValidation
        // skips the child validator for null values.
        RuleFor(x => x.Address)
            .NotNull().WithMessage(ADDRESS_REQUIRED)
            .SetValidator(new AddressValidator());

        RuleFor(x => x.Settings)
            .NotNull().WithMessage(SETTINGS_REQUIRED)
            .SetValidator(new WorkplaceSettingsDtoValidator());

    }

    /// <summary>
    /// Casts model to WorkplaceDto, so a model of another type throws, and validates only the rules
    /// for propertyName. Example: a 201-character Name checked under "Name" yields the single
    /// max-length message, while 200 characters yields an empty array.
    /// </summary>
    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(ValidationContext<WorkplaceDto>.CreateWithOptions((WorkplaceDto)model, x => x.IncludeProperties(propertyName)));
        if (result.IsValid)
            return Array.Empty<string>();
        return result.Errors.Select(e => e.ErrorMessage);
    };
}
