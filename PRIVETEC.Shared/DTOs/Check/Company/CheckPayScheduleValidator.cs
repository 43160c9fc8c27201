/*
 * Validates a pay schedule with FluentValidation. Company, name, frequency, first period end and
 * first payday are required, semimonthly schedules need a second payday, and the second payday
 * must fall within a window. The window's bounds come from PayPeriodPaydayCalculator through
 * MinimumSecondPayday and MaximumSecondPayday, which are public and static and also feed the error
 * messages. ValidateValue adapts the rules into a per-field callback that returns messages for one
 * property.
 */
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Responses.Check;
using FluentValidation;

namespace PRIVETEC.Shared.DTOs.Check.Company;

public class CheckPayScheduleValidator : AbstractValidator<CheckPaySchedule>
{
    public const string COMPANY_REQUIRED = "Company is required";
    public const string NAME_REQUIRED = "Schedule name is required";
    public const string PAY_FREQUENCY_REQUIRED = "Pay frequecy is required";
    public const string FIRST_PERIOD_END_REQUIRED = "Pay period is required";
    public const string FIRST_PAYDAY_REQUIRED = "First payday is required";
    public const string SECOND_PAYDAY_REQUIRED = "Second payday is required";
    
    public const string SECOND_PAYDAY_BEFORE_FIRST_PAYDAY = "Second Payday cannot be before First Payday";
    
    /// <summary>
    /// Formats the bound as abbreviated month, two-digit day and four-digit year; a null bound
    /// leaves that part of the message empty.
    /// </summary>
    public static string MinimumSecondPaydayError(DateTime? firstPayday) =>
        $"Second Payday cannot be before {MinimumSecondPayday(firstPayday)?.ToString("MMM dd, yyyy")}";
    
    public static string MaximumSecondPaydayError(DateTime? firstPayday) =>
        $"Second Payday cannot be after {MaximumSecondPayday(firstPayday)?.ToString("MMM dd, yyyy")}";
    
    
    public static DateTime? MinimumSecondPayday(DateTime? firstPayday)
    {
        // Passes null as the second argument, so the bound depends only on the first payday handed
        // in.
        return PayPeriodPaydayCalculator.MinimumSecondPayday(firstPayday, null);
    }
    
    public static DateTime? MaximumSecondPayday(DateTime? firstPayday)
    {
        return PayPeriodPaydayCalculator.MaximumSecondPayday(firstPayday, null);
    }
    
    public CheckPayScheduleValidator()
    {
        RuleFor(x => x.Company)
            .NotEmpty().WithMessage(COMPANY_REQUIRED);
        
        RuleFor(x => x.Name)
            .NotEmpty().WithMessage(NAME_REQUIRED);
        
        RuleFor(x => x.PayFrequency)
            .NotNull().WithMessage(PAY_FREQUENCY_REQUIRED);

        RuleFor(x => x.FirstPeriodEnd)
            .NotNull().WithMessage(FIRST_PERIOD_END_REQUIRED);
        
        RuleFor(x => x.FirstPayday)
            .NotNull().WithMessage(FIRST_PAYDAY_REQUIRED);
        
        // Only semimonthly schedules need a second payday, and only when the first payday is not
        // on the 15th; a first payday on the 15th passes this rule with or without a second payday.
        RuleFor(x => x)
            .NotNull()
            .Must(x => (x.PayFrequency == CheckPayFrequency.Semimonthly && 
                       (x.SecondPayday != null || 
                       x.FirstPayday?.Day == 15)) || 
                      x.PayFrequency != CheckPayFrequency.Semimonthly)
            .WithMessage($"{SECOND_PAYDAY_REQUIRED}");
        
        // Second Pay Day can not be before FirstPayDay
        RuleFor(x => x)
            .NotNull()
            .Must(x => x.SecondPayday == null || 
                       x.SecondPayday >= x.FirstPayday)
            .WithMessage($"{SECOND_PAYDAY_BEFORE_FIRST_PAYDAY}");
        
        // A set SecondPayday is compared with a nullable bound. If the bound is null, the lifted
        // comparison is false and the rule fails. A null SecondPayday always passes.
        RuleFor(x => x)
            .NotNull()
            .Must(x => x.SecondPayday == null || 
                       x.SecondPayday >= MinimumSecondPayday(x.FirstPayday))
            .WithMessage(x => MinimumSecondPaydayError(x.FirstPayday));
        
        // Mirrors the minimum check using the calculator's upper bound. Both messages are built
        // for each failing instance from its own FirstPayday, so they name that schedule's bound.
        RuleFor(x => x)
            .NotNull()
            .Must(x => x.SecondPayday == null || 
                       x.SecondPayday <= MaximumSecondPayday(x.FirstPayday))
            .WithMessage( x => MaximumSecondPaydayError(x.FirstPayday));
    }

    /// <summary>
    /// The model must be a CheckPaySchedule or the cast throws. Only rules selected for the given
    /// property name run, and a valid result returns an empty array.
    /// </summary>
    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(
            ValidationContext<CheckPaySchedule>.CreateWithOptions((CheckPaySchedule)model, 
                x => x.IncludeProperties(propertyName)));

        return result.IsValid ? Array.Empty<string>() : result.Errors.Select(e => e.ErrorMessage);
    };
}
