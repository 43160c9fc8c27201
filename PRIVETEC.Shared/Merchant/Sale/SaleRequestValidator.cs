/*
 * FluentValidation rules for any sale request: invoice number present and at most 25 characters,
 * amount present and not negative; ValidateValue runs them for one property.
 */
using PRIVETEC.Shared.Addresses;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Sale;

public class SaleRequestValidator : AbstractValidator<ISaleRequest>
{
    public const int INVOICE_NUMBER_MAX_LENGTH = 25;

    public const string INVOICE_NUMBER_REQUIRED = "Invoice Number is required";
    /// <summary>
    /// Static readonly because the text interpolates an int constant, which a const string cannot
    /// do.
    /// </summary>
    public static readonly string InvoiceNumberMaxLengthExceeded = $"Invoice Number cannot be longer than {INVOICE_NUMBER_MAX_LENGTH} characters";

    public SaleRequestValidator()
    {
        // NotNull lets an empty string through; only null is reported as missing.
        RuleFor(x => x.InvoiceNumber)
            .NotNull()
            .WithMessage(INVOICE_NUMBER_REQUIRED)
            .MaximumLength(INVOICE_NUMBER_MAX_LENGTH)
            .WithMessage(InvoiceNumberMaxLengthExceeded);

        // Zero passes, so a zero-amount sale is accepted.
        RuleFor(x => x.Amount)
            .NotNull()
            .WithMessage("Amount is required")
            .Must(x => x >= 0)
            .WithMessage("Amount cannot be negative");
    }

    public Func<ISaleRequest, string, Task<IEnumerable<string>>> ValidateValue =>
        async (model, propertyName) =>
        {
            ValidationResult result = await ValidateAsync(ValidationContext<ISaleRequest>.CreateWithOptions(model, x => x.IncludeProperties(propertyName)));
            return result.IsValid
                ? []
                : result.Errors.Select(e => e.ErrorMessage);
        };
}
