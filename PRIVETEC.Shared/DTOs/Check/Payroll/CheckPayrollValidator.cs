/*
 * Checks a CheckPayroll with FluentValidation: it requires the company, type and dates, keeps the
 * dates in order, and ties the pay schedule and off-cycle options to the payroll type. Each rule's
 * message is a public constant, and ValidateValue exposes single-property validation as an async
 * delegate for form fields.
 */
using PRIVETEC.Shared.Enums.Check;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.DTOs.Check.Payroll
{
    public class CheckPayrollValidator : AbstractValidator<CheckPayroll>
    {
        /// <summary>
        /// Failures carry these exact strings, so callers can compare ErrorMessage against the
        /// constants.
        /// </summary>
        public const string COMPANY_REQUIRED = "Company is required";
        public const string TYPE_REQUIRED = "Payroll Type is required";
        public const string PERIOD_START_REQUIRED = "Period Start is required";
        public const string PERIOD_END_REQUIRED = "Period End is required";
        public const string PAYDAY_REQUIRED = "Payday is required";
        public const string PAY_SCHEDULE_REQUIRED = "Pay Schedule options is required";
        public const string OFF_CYCLE_REQUIRED = "Off-cycle options is required";
        public const string PERIOD_START_AFTER_PERIOD_END = "Period start cannot be after period end";
        public const string PAYDAY_BEFORE_PERIOD_START = "Payday cannot be before period start";
        
        public CheckPayrollValidator()
        {
            // Basic Required
            RuleFor(x => x.Company)
                .NotEmpty()
                .WithMessage(COMPANY_REQUIRED);

            RuleFor(x => x.Type)
                .NotNull()
                .WithMessage(TYPE_REQUIRED);

            RuleFor(x => x.PeriodStart)
                .NotNull()
                .WithMessage(PERIOD_START_REQUIRED);

            RuleFor(x => x.PeriodEnd)
                .NotNull()
                .WithMessage(PERIOD_END_REQUIRED);

            RuleFor(x => x.Payday)
                .NotNull()
                .WithMessage(PAYDAY_REQUIRED);

            // A null date makes the lifted comparison false, so a missing PeriodStart or PeriodEnd
            // also raises the ordering message here. .Date ignores the time of day, so equal days
            // pass.
            RuleFor(x => x)
                .Must(x => x.PeriodStart?.Date <= x.PeriodEnd?.Date)
                .WithMessage(PERIOD_START_AFTER_PERIOD_END);

            // A payday on the same day as the period start is allowed; a payday earlier than the
            // start fails.
            RuleFor(x => x)
                .Must(x => x.Payday?.Date >= x.PeriodStart?.Date)
                .WithMessage(PAYDAY_BEFORE_PERIOD_START);

            // Rules based on Setting
            RuleFor(x => x)
                .Must(x => (x.Type == CheckPayrollType.OffCycle && x.PaySchedule is null)
                    || (x.Type == CheckPayrollType.Regular && x.PaySchedule is not null))
                .WithMessage(PAY_SCHEDULE_REQUIRED);

            // This rule and the pay schedule rule above accept only Regular and OffCycle. Regular
            // needs a non-null PaySchedule and null OffCycleOptions, OffCycle needs the reverse,
            // and any other type, or a null type, fails both rules.
            RuleFor(x => x)
                .Must(x => (x.Type == CheckPayrollType.Regular && x.OffCycleOptions is null)
                    || (x.Type == CheckPayrollType.OffCycle && x.OffCycleOptions is not null))
                .WithMessage(OFF_CYCLE_REQUIRED);
        }

        /// <summary>
        /// The model is cast to CheckPayroll, so any other type throws. IncludeProperties limits
        /// the run to the rules for the named property.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            ValidationResult result = await ValidateAsync(
                ValidationContext<CheckPayroll>.CreateWithOptions((CheckPayroll)model, x => x.IncludeProperties(propertyName)));
            // Returns an empty sequence when valid, otherwise the message of each failure.
            return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
