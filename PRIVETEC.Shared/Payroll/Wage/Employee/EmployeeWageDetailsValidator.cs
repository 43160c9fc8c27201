/*
 * Validates EmployeeWageDetails with FluentValidation. The pay rate may not be negative, and the
 * pay rate and wage period must either both be given or both be left empty. ValidateValue runs the
 * rules for one named property and returns their messages.
 */
using FluentValidation;

namespace PRIVETEC.Shared.Payroll.Wage.Employee
{
    public class EmployeeWageDetailsValidator : AbstractValidator<EmployeeWageDetails>
    {
        public const string PAY_RATE_REQUIRED = "Pay Rate is required";
        public const string WAGE_PERIOD_REQUIRED = "Wage Period is required";
        public const string PAY_RATE_NEGATIVE = "Pay Rate cannot be negative";

        public EmployeeWageDetailsValidator()
        {
            RuleFor(x => x.PayRate)
                .GreaterThanOrEqualTo(0m)
                .WithMessage(PAY_RATE_NEGATIVE);

            // Only a wage period without a rate fails here. Both null passes, and so do both set.
            RuleFor(x => x)
                .Must(x => x.PayRate.HasValue || x.WagePeriod == null)
                .WithMessage(PAY_RATE_REQUIRED);

            RuleFor(x => x)
                .Must(x => x.WagePeriod.HasValue || x.PayRate == null)
                .WithMessage(WAGE_PERIOD_REQUIRED);
        }

        /// <summary>
        /// The model is cast to EmployeeWageDetails, so another type throws. A valid result yields
        /// an empty sequence.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<EmployeeWageDetails>
                .CreateWithOptions((EmployeeWageDetails)model, x =>
                    x.IncludeProperties(propertyName)));
            if (result.IsValid) return [];
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
