/*
 * Validates an invoice: the number must be present and not negative, the due date is required, the
 * description is capped at 1024 characters, and at least one line item is needed. Each line item
 * is then checked by InvoiceLineItemValidator. ValidateValue runs only one named property's rules
 * and returns the resulting error messages.
 */
using FluentValidation;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.Merchant.Invoices;

public class InvoiceValidator : AbstractValidator<Invoice>
{
    private const int DESCRIPTION_MAX_LENGTH = 1024;

    public InvoiceValidator()
    {
        RuleFor(x => x.InvoiceNumber)
            .NotNull()
            .WithMessage("Invoice Number is required")
            .Must(x => x >= 0)
            .WithMessage("Invoice Number cannot be negative");

        RuleFor(x => x.DueDate)
            .NotNull()
            .WithMessage("Due Date is required");

        RuleFor(x => x.Description)
            .MaximumLength(DESCRIPTION_MAX_LENGTH)
            .WithMessage($"Description cannot exceed {DESCRIPTION_MAX_LENGTH} characters");

        RuleFor(x => x.LineItems)
            .Must(x => x.Count > 0)
            .WithMessage("Invoices must have at least one line item");

        // Each item goes through the line item rules, so item errors are reported together with
        // the invoice's own errors.
        RuleForEach(x => x.LineItems)
            .SetValidator(new InvoiceLineItemValidator());
    }

    public Func<Invoice, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(ValidationContext<Invoice>.CreateWithOptions(
            model,
            x => x.IncludeProperties(propertyName)));
        return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
    };
}
