/*
 * Holds per-workplace overtime thresholds, paid-break flags and a time zone, seeded either from
 * fixed defaults or from a business's TimekeepingSettingsDto. Its validator repeats the
 * timekeeping rules, except the business id check. The constructor that takes the business
 * settings copies only the fields the two types share, so a workplace starts from the business's
 * values. As with the timekeeping DTO, each instance owns a validator, and ValidationResult
 * re-evaluates all rules on every read.
 */
using PRIVETEC.Shared.Contracts.Payroll.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Extensions;
using FluentValidation;
using FluentValidation.Results;
using NodaTime;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;

public class WorkplaceSettingsDto: IHoursWorkedSettings
{
	[JsonIgnore]
	public WorkplaceSettingsDtoValidator Validator { get; } = new();

    public WorkplaceSettingsDto() => Init();

    /// <summary>
    /// A null argument falls back to Init's fixed defaults. Otherwise Init is skipped and every
    /// value, null thresholds included, comes from the business settings. So a business with a null
    /// DefaultTimeZoneId yields a workplace that fails the timezone rule.
    /// </summary>
    public WorkplaceSettingsDto(TimekeepingSettingsDto? defaultSettings)
    {
        if (defaultSettings is null)
        {
            Init();

            return;
        }

        DailyOvertimeHoursStart = defaultSettings.DailyOvertimeHoursStart;
        WeeklyOvertimeHoursStart = defaultSettings.WeeklyOvertimeHoursStart;
        DailyDoubleOvertimeHoursStart = defaultSettings.DailyDoubleOvertimeHoursStart;
        WeeklyDoubleOvertimeHoursStart = defaultSettings.WeeklyDoubleOvertimeHoursStart;
        EnablePaidMealBreaks = defaultSettings.EnablePaidMealBreaks;
        EnablePaidRestBreaks = defaultSettings.EnablePaidRestBreaks;
        DefaultTimeZoneId = defaultSettings.DefaultTimeZoneId;
    }

    /// <summary>
    /// Uses the same seeds as the timekeeping DTO, which satisfy every ordering rule below: 8 ≤ 12,
    /// 40 ≤ 60, 8 ≤ 40 and 12 ≤ 60.
    /// </summary>
    private void Init()
    {
        DailyOvertimeHoursStart = 8d;
        WeeklyOvertimeHoursStart = 40d;
        DailyDoubleOvertimeHoursStart = 12d;
        WeeklyDoubleOvertimeHoursStart = 60d;
        EnablePaidMealBreaks = false;
        EnablePaidRestBreaks = false;
    }

    public double? DailyOvertimeHoursStart { get; set; }
	public double? WeeklyOvertimeHoursStart { get; set; }
	public double? DailyDoubleOvertimeHoursStart { get; set; }
	public double? WeeklyDoubleOvertimeHoursStart { get; set; }
	public bool EnablePaidMealBreaks { get; set; }
	public bool EnablePaidRestBreaks { get; set; }
    public string? DefaultTimeZoneId { get; set; }

    /// <summary>
    /// The zone is not cached but looked up in the TZDB provider on each read. GetZone throws for a
    /// null or unknown id, so validate first.
    /// </summary>
    [JsonIgnore]
    public DateTimeZone DateTimeZone => DateTimeZoneProviders.Tzdb.GetZone(DefaultTimeZoneId);

    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);

    /// <summary>
    /// Init runs in the parameterless constructor before the initializer replaces all seven
    /// properties. So the copy matches the source even where the source holds nulls, and the copy
    /// gets its own new validator.
    /// </summary>
    public WorkplaceSettingsDto Copy()
    {
        return new()
        {
            DailyOvertimeHoursStart = DailyOvertimeHoursStart,
            WeeklyOvertimeHoursStart = WeeklyOvertimeHoursStart,
            DailyDoubleOvertimeHoursStart = DailyDoubleOvertimeHoursStart,
            WeeklyDoubleOvertimeHoursStart = WeeklyDoubleOvertimeHoursStart,
            EnablePaidMealBreaks = EnablePaidMealBreaks,
            EnablePaidRestBreaks = EnablePaidRestBreaks,
            DefaultTimeZoneId = DefaultTimeZoneId
        };
    }
}

public class WorkplaceSettingsDtoValidator : AbstractValidator<WorkplaceSettingsDto>
{
    /// <summary>
    /// The caps of 24 and 168 are the hours in a day and in a week, the same values as in
    /// TimekeepingSettingsDtoValidator.
    /// </summary>
    public const int TIMEZONE_ID_MAX_LENGTH = 40;
    public const int MAX_DAILY_OVERTIME_START = 24;
    public const int MAX_WEEKLY_OVERTIME_START = 168;
    public const int MAX_DAILY_DOUBLE_OVERTIME_START = 24;
    public const int MAX_WEEKLY_DOUBLE_OVERTIME_START = 168;

    public const string OVERTIME_INVALID = "Overtime hours are invalid";
    public const string DOUBLE_OVERTIME_INVALID = "Double overtime hours are invalid";
    public const string DAILY_DOUBLE_OVERTIME_LESS_THAN_OVERTIME = "Daily double overtime hours cannot be less than daily overtime hours";
    public const string WEEKLY_DOUBLE_OVERTIME_LESS_THAN_OVERTIME = "Weekly double overtime hours cannot be less than weekly overtime hours";
    public const string WEEKLY_OVERTIME_LESS_THAN_DAILY_OVERTIME = "Weekly overtime cannot be less than daily overtime";
    public const string WEEKLY_DOUBLE_OVERTIME_LESS_THAN_DAILY_DOUBLE_OVERTIME = "Weekly double overtime cannot be less than daily double overtime";
    public const string TIMEZONE_ID_REQUIRED = "Timezone is required";

    public static readonly string TIMEZONE_ID_MAX_LENGTH_EXCEEDED = $"Timezone Id cannot be longer than {TIMEZONE_ID_MAX_LENGTH} characters";

    /// <summary>
    /// There is no business id rule because this DTO has no such property. The remaining rules run
    /// independently, so one bad threshold can produce several messages.
    /// </summary>
    public WorkplaceSettingsDtoValidator()
    {
        RuleFor(x => x.DefaultTimeZoneId)
        .NotEmpty()
        .WithMessage(TIMEZONE_ID_REQUIRED)
        .MaximumLength(TIMEZONE_ID_MAX_LENGTH)
        .WithMessage(TIMEZONE_ID_MAX_LENGTH_EXCEEDED);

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
    /// Throws InvalidCastException unless model is a WorkplaceSettingsDto. Only the rules matching
    /// propertyName run, and an empty sequence means they passed.
    /// </summary>
    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        ValidationResult result = await ValidateAsync(ValidationContext<WorkplaceSettingsDto>.CreateWithOptions((WorkplaceSettingsDto)model, x => x.IncludeProperties(propertyName)));

        return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
    };

    /// <summary>
    /// Returns false when both regular thresholds are null or when one exceeds its cap. Comparing
    /// null with a cap gives false in C#, so Daily null with Weekly 40 is accepted, while Daily
    /// 24.5 is rejected.
    /// </summary>
    private static bool IsOvertimeValid(WorkplaceSettingsDto settings)
    {
        if (settings.DailyOvertimeHoursStart is null && settings.WeeklyOvertimeHoursStart is null) return false;

        if (settings.DailyOvertimeHoursStart > MAX_DAILY_OVERTIME_START) return false;

        return !(settings.WeeklyOvertimeHoursStart > MAX_WEEKLY_OVERTIME_START);
	}

    /// <summary>
    /// Caps the double overtime thresholds at 24 hours daily and 168 hours weekly, and a null
    /// double threshold passes both comparisons.
    /// </summary>
    private static bool IsDoubleOvertimeValid(WorkplaceSettingsDto settings)
    {
        if (settings.DailyOvertimeHoursStart is null && settings.WeeklyOvertimeHoursStart is null) return false;
        
        if (settings.DailyDoubleOvertimeHoursStart > MAX_DAILY_DOUBLE_OVERTIME_START) return false;
        
        return !(settings.WeeklyDoubleOvertimeHoursStart > MAX_WEEKLY_DOUBLE_OVERTIME_START);
	}

    /// <summary>
    /// Skipped when either daily value is null. Daily 8 with double 12 passes, Daily 12 with double
    /// 8 fails, and equal values pass.
    /// </summary>
    private static bool IsDailyOvertimeAndDoubleOvertimeValid(WorkplaceSettingsDto settings)
    {
	    if (settings.DailyOvertimeHoursStart is null || settings.DailyDoubleOvertimeHoursStart is null) return true;

        return !(settings.DailyOvertimeHoursStart > settings.DailyDoubleOvertimeHoursStart);
    }

    private static bool IsWeeklyOvertimeAndDoubleOvertimeValid(WorkplaceSettingsDto settings)
    {
        if (settings.WeeklyOvertimeHoursStart is null || settings.WeeklyDoubleOvertimeHoursStart is null) return true;

        return !(settings.WeeklyOvertimeHoursStart > settings.WeeklyDoubleOvertimeHoursStart);
    }

    /// <summary>
    /// Daily 8 with Weekly 40 passes, and Daily 10 with Weekly 9 fails, because only a daily value
    /// strictly above the weekly one is rejected.
    /// </summary>
    private static bool IsDailyOvertimeAndWeeklyOvertimeValid(WorkplaceSettingsDto settings)
    {
        if (settings.DailyOvertimeHoursStart is null || settings.WeeklyOvertimeHoursStart is null) return true;

        return !(settings.DailyOvertimeHoursStart > settings.WeeklyOvertimeHoursStart);
    }
    
    /// <summary>
    /// Skipped when either double threshold is null. Daily 12 with Weekly 60 passes, and Daily 20
    /// with Weekly 16 fails.
    /// </summary>
    private static bool IsDailyDoubleOvertimeAndWeeklyDoubleOvertimeValid(WorkplaceSettingsDto settings)
    {
        if (settings.DailyDoubleOvertimeHoursStart is null || settings.WeeklyDoubleOvertimeHoursStart is null) return true;

        return !(settings.DailyDoubleOvertimeHoursStart > settings.WeeklyDoubleOvertimeHoursStart);
    }
}
