/*
 * Carries an edit to one break on an employee timecard and checks it before it becomes a change
 * record. A request is seeded from the current timecard and break. A caller then sets new values
 * and a reason, reads ValidationResult, and only after that calls GenerateChange with the stored
 * break and the acting user. The validator requires both break times and a reason, an end later
 * than the start, and a break that lies within the timecard's clock-in and clock-out.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Models.Account;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Requests.Garridex.Timekeeping;

public class AddEmployeeTimecardBreakChangeRequest
{
    /// <summary>
    /// Excluded from JSON; each request builds its own validator instance.
    /// </summary>
    [JsonIgnore]
    public AddEmployeeTimecardBreakChangeRequestValidator Validator { get; } = new AddEmployeeTimecardBreakChangeRequestValidator();

    public AddEmployeeTimecardBreakChangeRequest()
    {
    }

    /// <summary>
    /// Copies the break's current values as the starting new values and keeps the timecard for the
    /// shift-bounds rule. ModifiedReason stays null, so validation fails until a reason is set.
    /// </summary>
    public AddEmployeeTimecardBreakChangeRequest(EmployeeTimecardDto timecard, EmployeeTimecardBreakDto timecardBreak)
    {
        TimecardBreakPId = timecardBreak.PublicId;
        NewAcceptedStatus = timecardBreak.AcceptedStatus;
        NewType = timecardBreak.Type;
        NewBreakStart = timecardBreak.BreakStart;
        NewBreakEnd = timecardBreak.BreakEnd;
        Timecard = timecard;
    }

    public Guid? TimecardBreakPId { get; set; }
    public bool NewAcceptedStatus { get; set; }
    public TimecardBreakType NewType { get; set; }
    public DateTimeOffset? NewBreakStart { get; set; }
    public DateTimeOffset? NewBreakEnd { get; set; }
    public string ModifiedReason { get; set; }
    public EmployeeTimecardDto Timecard { get; set; }

    /// <summary>
    /// Runs every rule again on each read, so the result reflects any edits made since the last
    /// check.
    /// </summary>
    [JsonIgnore] public ValidationResult ValidationResult => Validator.Validate(this);

    /// <summary>
    ///     Generates the change DTO using validated request data
    ///     This method should only be called after validation has passed
    /// </summary>
    public EmployeeTimecardBreakChangeDto GenerateChange(
        EmployeeTimecardBreakDto timecardBreak,
        BusinessUserModel businessUser)
    {
        // Original values come from the passed break and new values from this request; the id is
        // taken from this request, not from the break. The modifier fields and the UTC timestamp
        // are captured when this runs.
        return new EmployeeTimecardBreakChangeDto
        {
            TimecardBreakPId = TimecardBreakPId,
            OriginalAcceptedStatus = timecardBreak.AcceptedStatus,
            NewAcceptedStatus = NewAcceptedStatus,
            OriginalType = timecardBreak.Type,
            NewType = NewType,
            OriginalBreakStart = timecardBreak.BreakStart,
            NewBreakStart = NewBreakStart,
            OriginalBreakEnd = timecardBreak.BreakEnd,
            NewBreakEnd = NewBreakEnd,
            ModifiedById = businessUser.Id,
            ModifiedByName = businessUser.FullName,
            ModifiedByEmail = businessUser.Email,
            ModifiedByPhone = businessUser.Phone,
            ModifiedReason = ModifiedReason,
            ModifiedDateUtc = DateTime.UtcNow
        };
    }
}

/// <summary>
///     AddEmployeeTimecardBreakChangeRequest Validator
///     Handles validation rules for adding break changes to employee timecards
/// </summary>
public class AddEmployeeTimecardBreakChangeRequestValidator : AbstractValidator<AddEmployeeTimecardBreakChangeRequest>
{
    // Error Messages
    public const string BREAK_START_REQUIRED = "Break-start time is required";
    public const string BREAK_END_REQUIRED = "Break-end time is required";
    public const string MODIFIED_REASON_REQUIRED = "Modified reason is required";
    public const string BREAK_END_GREATER_THAN_BREAK_START = "Break-end time must be later than break-start time";
    public const string BREAKS_OCCUR_OUTSIDE_SHIFT = "Breaks cannot be before or after shift";

    public AddEmployeeTimecardBreakChangeRequestValidator()
    {
        RuleFor(x => x.NewBreakStart)
            .NotNull()
            .WithMessage(BREAK_START_REQUIRED);

        RuleFor(x => x.NewBreakEnd)
            .NotNull()
            .WithMessage(BREAK_END_REQUIRED);

        RuleFor(x => x.ModifiedReason)
            .NotEmpty()
            .WithMessage(MODIFIED_REASON_REQUIRED);

        // A comparison involving a null time is false, so a missing start or end also fails this
        // rule, alongside its required message.
        RuleFor(x => x)
            .Must(x => x.NewBreakEnd > x.NewBreakStart)
            .WithMessage(BREAK_END_GREATER_THAN_BREAK_START);

        // Bounds are inclusive, and a null ClockOut means an open shift with no upper limit. A
        // null Timecard or ClockIn makes the comparisons false and fails the rule. With clock-in
        // 09:00 and clock-out 17:00, a 12:00–12:30 break passes and a 16:50–17:10 break fails.
        RuleFor(x => x)
            .Must(x =>
                x.NewBreakStart >= x.Timecard?.ClockIn &&
                (x.NewBreakStart <= x.Timecard?.ClockOut || x.Timecard?.ClockOut == null) &&
                x.NewBreakEnd >= x.Timecard?.ClockIn &&
                (x.NewBreakEnd <= x.Timecard?.ClockOut || x.Timecard?.ClockOut == null))
            .WithMessage(BREAKS_OCCUR_OUTSIDE_SHIFT);
    }

    // Function to validate a single property
    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        // Casts the model, so any other type throws InvalidCastException, and runs only the rules
        // for the named property. It returns an empty array when they pass, otherwise each
        // failure's message.
        var result = await ValidateAsync(ValidationContext<AddEmployeeTimecardBreakChangeRequest>.CreateWithOptions(
            (AddEmployeeTimecardBreakChangeRequest)model,
            x => x.IncludeProperties(propertyName)));

        return result.IsValid
            ? Array.Empty<string>()
            : result.Errors.Select(e => e.ErrorMessage);
    };
}
