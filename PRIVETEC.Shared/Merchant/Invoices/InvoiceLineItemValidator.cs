/*
 * Validates one invoice line item with FluentValidation: units and unit price must be present and
 * not negative, the tax percent is optional, the unit description is required and capped at 32
 * characters, and the item description is capped at 256. ValidateValue runs only the rules for one
 * named property and returns their messages, or an empty sequence when that property passes.
 */
using FluentValidation;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.Merchant.Invoices;

public class InvoiceLineItemValidator : AbstractValidator<InvoiceLineItem>
{
    private const int UNIT_DESCRIPTION_MAX_LENGTH = 32;
    private const int LINE_ITEM_DESCRIPTION_MAX_LENGTH = 256;
   
    public InvoiceLineItemValidator()
    {
        RuleFor(x => x.Units)
            .NotNull()
            .WithMessage("Units is required")
            .Must(x => x >= 0)
            .WithMessage("Units cannot be negative");

        RuleFor(x => x.UnitPrice)
            .NotNull()
            .WithMessage("Unit Price is required")
            .Must(x => x >= 0)
            .WithMessage("Unit Price cannot be negative");

        // A null tax percent passes, and both bounds are inclusive, so 0 and 100 pass while 100.5
        // fails.
        RuleFor(x => x.TaxPercent)
            .Must(x => x is null || (x >= 0 && x <= 100))
            .WithMessage("Tax Percent must be between 0 and 100");

        RuleFor(x => x.UnitDescription)
            .NotEmpty()
            .WithMessage("Unit Description is required")
            .MaximumLength(UNIT_DESCRIPTION_MAX_LENGTH)
            .WithMessage($"Unit Description cannot exceed {UNIT_DESCRIPTION_MAX_LENGTH} characters");

        RuleFor(x => x.LineItemDescription)
            .MaximumLength(LINE_ITEM_DESCRIPTION_MAX_LENGTH)
            .WithMessage($"Line Item Description cannot exceed {LINE_ITEM_DESCRIPTION_MAX_LENGTH} characters");
    }

    /// <summary>
    /// IncludeProperties limits the run to rules for the given property name, so a form can check
    /// one field at a time.
    /// </summary>
    public Func<InvoiceLineItem, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(ValidationContext<InvoiceLineItem>.CreateWithOptions(
            model,
            x => x.IncludeProperties(propertyName)));
        return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
    };
}
