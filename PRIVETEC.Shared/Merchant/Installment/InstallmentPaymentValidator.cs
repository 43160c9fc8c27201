/*
 * FluentValidation rules for any installment plan, requiring a positive TotalInstallments;
 * ValidateValue checks one named property at a time.
 */
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Installment
{
    public class InstallmentPaymentValidator : AbstractValidator<IInstallmentPayment>
    {
        public InstallmentPaymentValidator()
        {
            RuleFor(x => x.TotalInstallments)
                .Must(x => x is > 0)
                .WithMessage("Must have 1 or more installments");
        }

        /// <summary>
        /// Runs only the rules for the given property and returns their messages, or an empty
        /// sequence when valid.
        /// </summary>
        public Func<IInstallmentPayment, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<IInstallmentPayment>.CreateWithOptions(model, x => x.IncludeProperties(propertyName)));
            return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
