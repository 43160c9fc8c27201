/*
 * Checks an employee timecard with FluentValidation: the required ids and clock-in, the clock-out
 * order, and whether breaks are complete and fall inside the shift. Each break is also checked by
 * EmployeeTimecardBreakDtoValidator. ValidateValue wraps the validator as a per-field callback
 * that returns only the messages for one named property.
 */
using FluentValidation;

namespace PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;

public class EmployeeTimecardDtoValidator : AbstractValidator<EmployeeTimecardDto>
{
    public EmployeeTimecardDtoValidator()
    {
        // NotEmpty also rejects the type's default value, while WorkplacePId below only has to be
        // non-null.
        RuleFor(x => x.EmployeePId)
            .NotEmpty()
            .WithMessage(EMPLOYEE_REQUIRED);

        RuleFor(x => x.WorkplacePId)
            .NotNull()
            .WithMessage(WORKPLACE_REQUIRED);

        RuleFor(x => x.ClockIn)
            .NotNull()
            .WithMessage(CLOCK_IN_REQUIRED);

        // NOTE If clock out is not set
        RuleFor(x => x)
            .Must(x => x.ClockOut == null || x.ClockOut > x.ClockIn)
            .WithMessage(CLOCK_OUT_GREATER_THAN_CLOCK_IN);

        // A clock-out note is allowed only once ClockOut has a value; when both are null the rule
        // passes.
        RuleFor(x => x)
            .Must(x => x.ClockOut.HasValue || x.ClockOutNote == null)
            .WithMessage(CLOCK_OUT_REQUIRED_WITH_NOTE);

        // An InProgress timecard with an unfinished break passes. Otherwise, every break that has a
        // start must also have an end.
        RuleFor(x => x)
            .Must(x => (x.TimecardBreaks.Any(b => !b.BreakEnd.HasValue) && x.Status == Enums.Garridex.Payroll.Timekeeping.TimecardStatus.InProgress) || x.TimecardBreaks.All(b => b.BreakStart == null || b.BreakEnd.HasValue))
            .WithMessage(CLOCK_OUT_REQUIRED);

        // This uses the same InProgress exception. Otherwise, a break with no start must still have
        // an end.
        RuleFor(x => x)
            .Must(x => (x.TimecardBreaks.Any(b => !b.BreakEnd.HasValue) && x.Status == Enums.Garridex.Payroll.Timekeeping.TimecardStatus.InProgress) || x.TimecardBreaks.All(b => b.BreakStart != null || b.BreakEnd.HasValue))
            .WithMessage(BREAK_END_REQUIRED);

        // A break's start, and its end when set, must lie within ClockIn to ClockOut inclusive.
        // With a 09:00 to 17:00 shift, a 12:00 to 12:30 break passes and a start of 08:45 fails.
        // Comparisons with null are false, so this rule passes only when the break has a start and
        // the card has both clock-in and clock-out.
        RuleFor(x => x)
            .Must(x =>
                    x.TimecardBreaks.All(b => 
                        (b.BreakStart >= x.ClockIn && b.BreakStart <= x.ClockOut) 
                        &&
                        ((b.BreakEnd >= x.ClockIn && b.BreakEnd <= x.ClockOut) || b.BreakEnd == null))
                )
            .WithMessage(BREAKS_OCCUR_OUTSIDE_SHIFT);

        RuleForEach(x => x.TimecardBreaks)
            .SetValidator(new EmployeeTimecardBreakDtoValidator());
    }

    /// <summary>
    /// The model is cast to EmployeeTimecardDto and only the named property is validated. The
    /// callback returns an empty array when that property is valid and each error message
    /// otherwise.
    /// </summary>
    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (object model, string propertyName) =>
    {
        var result = await ValidateAsync(ValidationContext<EmployeeTimecardDto>.CreateWithOptions((EmployeeTimecardDto)model, x => x.IncludeProperties(propertyName)));
        if (result.IsValid)
            return Array.Empty<string>();
        return result.Errors.Select(e => e.ErrorMessage);
    };

    public const string EMPLOYEE_REQUIRED = "Employee is required";

    public const string WORKPLACE_REQUIRED = "Workplace is required";

    public const string CLOCK_IN_REQUIRED = "Clock-in time is required";

    /// <summary>
    /// The break rule reports this when a break has a start but no end.
    /// </summary>
    public const string CLOCK_OUT_REQUIRED = "Clock-out time is required";

    public const string CLOCK_OUT_GREATER_THAN_CLOCK_IN = "Clock-out time must be later than clock-in time";

    public const string CLOCK_OUT_REQUIRED_WITH_NOTE = "Clock-out time is required with clock-out note";

    public const string BREAK_END_REQUIRED = "Break-end time is required";

    public const string BREAKS_OCCUR_OUTSIDE_SHIFT = "Breaks cannot be before or after shift";
}
