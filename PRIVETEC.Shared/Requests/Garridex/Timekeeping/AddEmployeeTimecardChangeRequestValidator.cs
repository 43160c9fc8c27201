/*
 * Validates a timecard change request. A workplace, clock-in, clock-out and a non-empty reason are
 * required, clock-out must come after clock-in, and each existing break on the attached timecard
 * must fall inside the new shift. ValidateValue runs the rules for one named property and returns
 * their messages.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using FluentValidation;

namespace PRIVETEC.Shared.Requests.Garridex.Timekeeping
{
    public class AddEmployeeTimecardChangeRequestValidator : AbstractValidator<AddEmployeeTimecardChangeRequest>
    {
        public const string WORKPLACE_REQUIRED = "Workplace is required";
        public const string CLOCK_IN_REQUIRED = "Clock-in time is required";
        public const string CLOCK_OUT_REQUIRED = "Clock-out time is required";
        public const string MODIFIED_REASON_REQUIRED = "Modified reason is required";
        public const string CLOCK_OUT_GREATER_THAN_CLOCK_IN = "Clock-out time must be later than clock-in time";
        public const string BREAKS_OCCUR_OUTSIDE_SHIFT = "Breaks cannot be before or after shift";
        public const string OPEN_BREAKS_ERROR = "Breaks must be ended before adding a clock-out time";

        public AddEmployeeTimecardChangeRequestValidator()
        {
            RuleFor(x => x.NewWorkplacePId)
                .NotNull()
                .WithMessage(WORKPLACE_REQUIRED);

            RuleFor(x => x.NewClockIn)
                .NotNull()
                .WithMessage(CLOCK_IN_REQUIRED);

            RuleFor(x => x.NewClockOut)
                .NotNull()
                .WithMessage(CLOCK_OUT_REQUIRED);

            RuleFor(x => x.ModifiedReason)
                .NotEmpty()
                .WithMessage(MODIFIED_REASON_REQUIRED);

            // If either time is null, the lifted comparison is false, so this rule fails alongside
            // the matching NotNull message.
            RuleFor(x => x)
                .Must(x => x.NewClockOut > x.NewClockIn)
                .WithMessage(CLOCK_OUT_GREATER_THAN_CLOCK_IN);

            // Every break's start and end must lie in the inclusive range from clock-in to
            // clock-out. A timecard with no breaks passes, because All is true on an empty list.
            RuleFor(x => x)
                .Must(x =>
                    x.Timecard.TimecardBreaks.All(b => b.BreakStart >= x.NewClockIn && b.BreakStart <= x.NewClockOut)
                    && x.Timecard.TimecardBreaks.All(b => b.BreakEnd >= x.NewClockIn && b.BreakEnd <= x.NewClockOut))
                .WithMessage(BREAKS_OCCUR_OUTSIDE_SHIFT);

            RuleFor(x => x)
                .Must(x => x.Timecard.TimecardBreaks.All(b => b.BreakEnd >= x.NewClockIn && b.BreakEnd <= x.NewClockOut)
                           || !x.Timecard.TimecardBreaks.Any())
                .WithMessage(OPEN_BREAKS_ERROR);
        }

        /// <summary>
        /// The model is cast to AddEmployeeTimecardChangeRequest, so passing another type throws
        /// InvalidCastException. A valid result yields an empty sequence.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(
                ValidationContext<AddEmployeeTimecardChangeRequest>
                    .CreateWithOptions((AddEmployeeTimecardChangeRequest)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid) return [];
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
