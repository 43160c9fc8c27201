/*
 * Defines FluentValidation rules for a single break, plus a delegate that checks one form field at
 * a time. The constructor registers the rules once. ValidateValue reruns only the rules for one
 * named property and hands back their messages.
 */
using FluentValidation;

namespace PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;

/// <summary>
/// Rules of one break on its own; EmployeeTimecardDtoValidator checks the break against the shift.
/// </summary>
public class EmployeeTimecardBreakDtoValidator : AbstractValidator<EmployeeTimecardBreakDto>
{
    public EmployeeTimecardBreakDtoValidator()
    {
        RuleFor(x => x.BreakStart)
            .NotNull()
            .WithMessage(BREAK_START_REQUIRED);

        // An open break (no end yet) passes.
        RuleFor(x => x)
            .Must(x => x.BreakEnd == null || x.BreakEnd > x.BreakStart)
            .WithMessage(BREAK_END_GREATER_THAN_BREAK_START);
    }

    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (object model, string propertyName) =>
    {
        // Only rules registered for propertyName run; the cast throws if the model is not an
        // EmployeeTimecardBreakDto.
        var result = await ValidateAsync(ValidationContext<EmployeeTimecardBreakDto>.CreateWithOptions((EmployeeTimecardBreakDto)model, x => x.IncludeProperties(propertyName)));
        // An empty sequence tells the form field that it is valid.
        if (result.IsValid)
            return Array.Empty<string>();
        return result.Errors.Select(e => e.ErrorMessage);
    };

    public const string BREAK_START_REQUIRED = "Break-start time is required";

    public const string BREAK_END_GREATER_THAN_BREAK_START = "Break-end time must be later than break-start time";
}
