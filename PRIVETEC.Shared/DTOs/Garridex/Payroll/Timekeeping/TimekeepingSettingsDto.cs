/*
 * Holds a business's timekeeping settings and the FluentValidation rules that check them. The
 * settings are overtime thresholds in hours, the week start, a time zone and feature flags. Both
 * constructors call Init, which seeds 8/40 hour overtime and 12/60 hour double overtime
 * thresholds, so a new object already satisfies the range and ordering rules. Each instance owns
 * its own validator, and ValidationResult reruns every rule on each read, so callers change
 * properties and then read it again. ValidateValue runs the same rules limited to one property.
 */
using PRIVETEC.Shared.Contracts.Database;
using PRIVETEC.Shared.Contracts.Payroll.Timekeeping;
using PRIVETEC.Shared.Extensions;
using FluentValidation;
using FluentValidation.Results;
using NodaTime;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;

public class TimekeepingSettingsDto: IDbObject, IHoursWorkedSettings
{
	/// <summary>
	/// JsonIgnore keeps the validator out of serialized output, and each DTO builds its own
	/// instance.
	/// </summary>
	[JsonIgnore]
	public TimekeepingSettingsDtoValidator Validator { get; } = new();

    public TimekeepingSettingsDto() => Init();

    /// <summary>
    /// BusinessPId is set before Init, and Init never touches it, so the id survives
    /// initialization.
    /// </summary>
    public TimekeepingSettingsDto(Guid? businessPId)
    {
        BusinessPId = businessPId;

        Init();
	}

    /// <summary>
    /// PublicId, BusinessPId and AutoAdjustPayPeriodTimesheets are not set here, so they keep
    /// whatever value they already hold (their type defaults on a fresh object).
    /// </summary>
    private void Init()
    {
        DefaultWeekStart = DayOfWeek.Sunday;
        DailyOvertimeHoursStart = 8d;
        WeeklyOvertimeHoursStart = 40d;
        DailyDoubleOvertimeHoursStart = 12d;
        WeeklyDoubleOvertimeHoursStart = 60d;
        EnablePaystubsPortalClockIn = false;
        EnablePaidMealBreaks = false;
        EnablePaidRestBreaks = false;
        ForceEmployeeCode = false;
    }

    public Guid? PublicId { get; set; }
    public Guid? BusinessPId { get; set; }
    public DayOfWeek DefaultWeekStart { get; set; }
    public double? DailyOvertimeHoursStart { get; set; }
	public double? WeeklyOvertimeHoursStart { get; set; }
	public double? DailyDoubleOvertimeHoursStart { get; set; }
	public double? WeeklyDoubleOvertimeHoursStart { get; set; }
	public bool AutoAdjustPayPeriodTimesheets { get; set; }
	public bool EnablePaystubsPortalClockIn { get; set; }
	public bool EnablePaidMealBreaks { get; set; }
	public bool EnablePaidRestBreaks { get; set; }
	public bool ForceEmployeeCode { get; set; }
    public string? DefaultTimeZoneId { get; set; }

    /// <summary>
    /// The zone is looked up in the TZDB provider on every read and not cached. NodaTime's GetZone
    /// throws for a null id or an id the provider does not know, so check ValidationResult before
    /// reading this.
    /// </summary>
    [JsonIgnore]
    public DateTimeZone DateTimeZone => DateTimeZoneProviders.Tzdb.GetZone(DefaultTimeZoneId);

    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);

    /// <summary>
    /// new() runs the parameterless constructor and Init first, and then the initializer overwrites
    /// all thirteen settable properties, so Init's defaults never reach the copy. The validator is
    /// not copied; the copy builds a fresh one.
    /// </summary>
    public TimekeepingSettingsDto Copy()
    {
        return new()
        {
	        PublicId = PublicId,
	        BusinessPId = BusinessPId,
	        DefaultWeekStart = DefaultWeekStart,
	        DailyOvertimeHoursStart = DailyOvertimeHoursStart,
	        WeeklyOvertimeHoursStart = WeeklyOvertimeHoursStart,
	        DailyDoubleOvertimeHoursStart = DailyDoubleOvertimeHoursStart,
	        WeeklyDoubleOvertimeHoursStart = WeeklyDoubleOvertimeHoursStart,
	        AutoAdjustPayPeriodTimesheets = AutoAdjustPayPeriodTimesheets,
	        EnablePaystubsPortalClockIn = EnablePaystubsPortalClockIn,
	        EnablePaidMealBreaks = EnablePaidMealBreaks,
	        EnablePaidRestBreaks = EnablePaidRestBreaks,
	        ForceEmployeeCode = ForceEmployeeCode,
            DefaultTimeZoneId = DefaultTimeZoneId
        };
    }
}

public class TimekeepingSettingsDtoValidator : AbstractValidator<TimekeepingSettingsDto>
{
	/// <summary>
	/// The daily caps are the 24 hours of a day, and the weekly caps are the 168 hours of a week
	/// (24 × 7).
	/// </summary>
	public const int TIMEZONE_ID_MAX_LENGTH = 40;
    public const int MAX_DAILY_OVERTIME_START = 24;
    public const int MAX_WEEKLY_OVERTIME_START = 168;
    public const int MAX_DAILY_DOUBLE_OVERTIME_START = 24;
    public const int MAX_WEEKLY_DOUBLE_OVERTIME_START = 168;

    public const string BUSINESS_REQUIRED = "Business is required";
    public const string OVERTIME_INVALID = "Overtime hours are invalid";
    public const string DOUBLE_OVERTIME_INVALID = "Double overtime hours are invalid";
    public const string DAILY_DOUBLE_OVERTIME_LESS_THAN_OVERTIME = "Daily double overtime hours cannot be less than daily overtime hours";
    public const string WEEKLY_DOUBLE_OVERTIME_LESS_THAN_OVERTIME = "Weekly double overtime hours cannot be less than weekly overtime hours";
    public const string WEEKLY_OVERTIME_LESS_THAN_DAILY_OVERTIME = "Weekly overtime cannot be less than daily overtime";
    public const string WEEKLY_DOUBLE_OVERTIME_LESS_THAN_DAILY_DOUBLE_OVERTIME = "Weekly double overtime cannot be less than daily double overtime";
    public const string TIMEZONE_ID_REQUIRED = "Timezone is required";

    /// <summary>
    /// This is static readonly rather than const because the interpolated int makes it a
    /// non-constant expression. With a limit of 40 it reads "...longer than 40 characters".
    /// </summary>
    public static readonly string TIMEZONE_ID_MAX_LENGTH_EXCEEDED = $"Timezone Id cannot be longer than {TIMEZONE_ID_MAX_LENGTH} characters";

    public TimekeepingSettingsDtoValidator()
    {
	    RuleFor(x => x.BusinessPId)
		    .NotNull()
		    .WithMessage(BUSINESS_REQUIRED);
		    
	    RuleFor(x => x.DefaultTimeZoneId)
	    .NotEmpty()
	    .WithMessage(TIMEZONE_ID_REQUIRED)
	    .MaximumLength(TIMEZONE_ID_MAX_LENGTH)
	    .WithMessage(TIMEZONE_ID_MAX_LENGTH_EXCEEDED);

	    // The whole object is the rule target here and in the rules below, because each check
	    // compares two or more properties. Every rule runs on its own, so one bad threshold can
	    // produce several messages.
	    RuleFor(x => x)
	    .Must(IsOvertimeValid)
	    .WithMessage(OVERTIME_INVALID);

	    RuleFor(x => x)
	    .Must(IsDoubleOvertimeValid)
	    .WithMessage(DOUBLE_OVERTIME_INVALID);

	    RuleFor(x => x)
	    .Must(IsDailyOvertimeAndDoubleOvertimeValid)
	    .WithMessage(DAILY_DOUBLE_OVERTIME_LESS_THAN_OVERTIME);

	    RuleFor(x => x)
	    .Must(IsWeeklyOvertimeAndDoubleOvertimeValid)
	    .WithMessage(WEEKLY_DOUBLE_OVERTIME_LESS_THAN_OVERTIME);

	    RuleFor(x => x)
	    .Must(IsDailyOvertimeAndWeeklyOvertimeValid)
	    .WithMessage(WEEKLY_OVERTIME_LESS_THAN_DAILY_OVERTIME);

	    RuleFor(x => x)
	    .Must(IsDailyDoubleOvertimeAndWeeklyDoubleOvertimeValid)
	    .WithMessage(WEEKLY_DOUBLE_OVERTIME_LESS_THAN_DAILY_DOUBLE_OVERTIME);
    }

	/// <summary>
	/// Casts model to the DTO, which throws InvalidCastException for any other type, and then runs
	/// only the rules whose property path matches propertyName. Returns an empty sequence when
	/// those rules pass, and otherwise their error messages.
	/// </summary>
	public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
	{
		ValidationResult result = await ValidateAsync(ValidationContext<TimekeepingSettingsDto>.CreateWithOptions((TimekeepingSettingsDto)model, x => x.IncludeProperties(propertyName)));

		return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
	};

	/// <summary>
	/// Fails when both regular thresholds are null. A single null passes the cap checks because a
	/// lifted comparison with null is false. For example, Daily null with Weekly 40 returns true,
	/// while Daily 25 returns false.
	/// </summary>
	private static bool IsOvertimeValid(TimekeepingSettingsDto settings)
	{
        if (settings.DailyOvertimeHoursStart is null && settings.WeeklyOvertimeHoursStart is null) return false;

        if (settings.DailyOvertimeHoursStart > MAX_DAILY_OVERTIME_START) return false;

        return !(settings.WeeklyOvertimeHoursStart > MAX_WEEKLY_OVERTIME_START);
	}

	/// <summary>
	/// Applies the 24 and 168 hour caps to the double overtime thresholds, and a null value passes
	/// each comparison.
	/// </summary>
	private static bool IsDoubleOvertimeValid(TimekeepingSettingsDto settings)
	{
		if (settings.DailyOvertimeHoursStart is null && settings.WeeklyOvertimeHoursStart is null) return false;

        if (settings.DailyDoubleOvertimeHoursStart > MAX_DAILY_DOUBLE_OVERTIME_START) return false;

        return !(settings.WeeklyDoubleOvertimeHoursStart > MAX_WEEKLY_DOUBLE_OVERTIME_START);
	}

	/// <summary>
	/// A null on either side skips the check. Otherwise double overtime must start at or after
	/// regular overtime: 8 and 12 pass, 10 and 9 fail.
	/// </summary>
	private static bool IsDailyOvertimeAndDoubleOvertimeValid(TimekeepingSettingsDto settings)
	{
		if (settings.DailyOvertimeHoursStart is null || settings.DailyDoubleOvertimeHoursStart is null) return true;

        return !(settings.DailyOvertimeHoursStart > settings.DailyDoubleOvertimeHoursStart);
	}

	private static bool IsWeeklyOvertimeAndDoubleOvertimeValid(TimekeepingSettingsDto settings)
	{
		if (settings.WeeklyOvertimeHoursStart is null || settings.WeeklyDoubleOvertimeHoursStart is null) return true;

        return !(settings.WeeklyOvertimeHoursStart > settings.WeeklyDoubleOvertimeHoursStart);
	}

	/// <summary>
	/// Daily 8 with Weekly 40 passes, and Daily 8 with Weekly 6 fails. A null on either side
	/// returns true.
	/// </summary>
	private static bool IsDailyOvertimeAndWeeklyOvertimeValid(TimekeepingSettingsDto settings)
	{
		if (settings.DailyOvertimeHoursStart is null || settings.WeeklyOvertimeHoursStart is null) return true;

        return !(settings.DailyOvertimeHoursStart > settings.WeeklyOvertimeHoursStart);
	}

	/// <summary>
	/// Equal values pass because only a strictly greater daily value fails. For example, 60 and 60
	/// is valid, and 70 and 60 is not.
	/// </summary>
	private static bool IsDailyDoubleOvertimeAndWeeklyDoubleOvertimeValid(TimekeepingSettingsDto settings)
	{
		if (settings.DailyDoubleOvertimeHoursStart is null || settings.WeeklyDoubleOvertimeHoursStart is null) return true;

        return !(settings.DailyDoubleOvertimeHoursStart > settings.WeeklyDoubleOvertimeHoursStart);
	}
}
