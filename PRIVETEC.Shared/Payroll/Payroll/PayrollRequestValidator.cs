/*
 * Validates add and update payroll requests with FluentValidation, and offers a check of a single
 * property for form fields. The constructor registers every rule. A business id is required only
 * on add requests. A type is always required. A frequency is required only for off-cycle payrolls.
 * Period start, period end and payday are always required. Each failure reports one of the message
 * constants. ValidateValue runs the same rules narrowed to one named property and returns their
 * messages.
 */
using FluentValidation;
using PRIVETEC.Shared.Enums.Check;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Payroll.Payroll;

public class PayrollRequestValidator : AbstractValidator<IPayrollRequest>
{
    public const int PAYROLL_ID_MAX_LENGTH = 128;
    public const string BUSINESS_REQUIRED = "Business is required";
    public const string TYPE_REQUIRED = "Payroll Type is required";
    public const string FREQUENCY_REQUIRED = "Payroll Frequency is required";
    public const string PERIOD_START_REQUIRED = "Pay Period start is required";
    public const string PERIOD_END_REQUIRED = "Pay Period end is required";
    public const string PAYDAY_REQUIRED = "Payday is required";
    
    public PayrollRequestValidator()
    {
        // Only an add request names its business.
        RuleFor(x => x)
            .Must(x => x is not AddPayrollRequest add || add.BusinessPId != Guid.Empty)
            .WithMessage(BUSINESS_REQUIRED);
        RuleFor(x => x.Type).NotNull()
            .WithMessage(TYPE_REQUIRED);
        // A regular payroll takes its frequency from its pay schedule.
        RuleFor(x => x.Frequency).NotNull()
            .When(x => x.Type == CheckPayrollType.OffCycle)
            .WithMessage(FREQUENCY_REQUIRED);
        // A regular payroll takes its pay period and payday from the payday picked.
        RuleFor(x => x.PeriodStart).NotNull()
            .WithMessage(PERIOD_START_REQUIRED);
        RuleFor(x => x.PeriodEnd).NotNull()
            .WithMessage(PERIOD_END_REQUIRED);
        RuleFor(x => x.Payday).NotNull()
            .WithMessage(PAYDAY_REQUIRED);
    }

    /// <summary>
    /// The property name must match a rule's property path, such as "Payday". A name that no rule
    /// covers runs nothing and returns an empty sequence.
    /// </summary>
    public Func<IPayrollRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(ValidationContext<IPayrollRequest>.CreateWithOptions(
            (IPayrollRequest)model,
            x => x.IncludeProperties(propertyName)));

        if (!result.IsValid)
            return result.Errors.Select(e => e.ErrorMessage);

        return [];
    };
}
