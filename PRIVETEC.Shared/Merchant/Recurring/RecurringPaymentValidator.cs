/*
 * Validation rules for any IRecurringPayment: the next payment date may not be in the past, a
 * billing cycle is required, the description is limited in length, and a semi-monthly subtype must
 * be present exactly when the cycle is Semimonthly. ValidateValue checks one property by name and
 * returns its messages, for use in form fields.
 */
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Sale;
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Recurring;

public class RecurringPaymentValidator : AbstractValidator<IRecurringPayment>
{
    public RecurringPaymentValidator()
    {
        // A null date compared with >= gives false, so a missing date fails here. Today is
        // midnight, so any time today passes.
        RuleFor(x => x.NextPaymentDate)
            .Must(x => x >= DateTime.Today)
            .WithMessage("Next Payment Date cannot be in the past");

        RuleFor(x => x.BillingCycle)
            .NotNull()
            .WithMessage("Billing Cycle is required");

        RuleFor(x => x.Description)
            .MaximumLength(256)
            .WithMessage($"Description cannot exceed {256} characters");

        // Fails when a subtype is set on a cycle that is not Semimonthly, such as Monthly.
        RuleFor(x => x)
            .Must(x =>
            {
                if (x.SemiMonthlyBilling != null || x.BillingCycle == BillingCyclePeriod.Semimonthly)
                    return x.BillingCycle == BillingCyclePeriod.Semimonthly;

                return true;
            })
            .WithMessage("Semi-monthly option cannot be used when Billing Cycle is not Semi-monthly");

        // Fails when the cycle is Semimonthly and the subtype is null, so together with the rule
        // above the two fields must agree.
        RuleFor(x => x)
            .Must(x =>
            {
                if (x.SemiMonthlyBilling != null && x.BillingCycle == BillingCyclePeriod.Semimonthly)
                    return true;

                if (x.BillingCycle == BillingCyclePeriod.Semimonthly)
                    return false;

                return true;
            })
            .WithMessage("Semi-monthly billing cycle subtype is required");
    }

    // a function that you can pass property name and the model will pass the vale to the property and return err message
    public Func<IRecurringPayment, string, Task<IEnumerable<string>>> ValidateValue =>
        async (model, propertyName) =>
        {
            // Only rules matching propertyName run, so the caller gets that field's messages
            // alone.
            var result =
                await ValidateAsync(
                    ValidationContext<IRecurringPayment>.CreateWithOptions(model,
                        x => x.IncludeProperties(propertyName)));
            // An empty sequence means the property is valid.
            return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
        };
}
