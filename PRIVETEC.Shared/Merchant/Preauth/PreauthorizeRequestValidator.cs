/*
 * Validates a preauthorization request. Description is capped at 256 characters, and then four
 * shared validators run against the whole object: sale, cardholder name, cardholder email and the
 * Converge address rules. ValidateValue narrows a run to one property and returns only the
 * messages.
 */
using PRIVETEC.Shared.Merchant.Cardholder;
using PRIVETEC.Shared.Merchant.Sale;
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Preauth;

public class PreauthorizeRequestValidator : AbstractValidator<PreauthorizeRequest>
{
    public const int DESCRIPTION_MAX_LENGTH = 256;
    
    public PreauthorizeRequestValidator()
    {
        RuleFor(x => x.Description)
            .MaximumLength(DESCRIPTION_MAX_LENGTH)
            .WithMessage($"Description cannot exceed {DESCRIPTION_MAX_LENGTH} characters");
        
        // RuleFor(x => x) hands the same object to each child validator, which then applies its
        // own rules to the properties it knows.
        RuleFor(x => x).SetValidator(new SaleRequestValidator());
        RuleFor(x => x).SetValidator(new CardholderNameValidator());
        RuleFor(x => x).SetValidator(new CardholderEmailValidator());
        RuleFor(x => x).SetValidator(new Shared.Addresses.ConvergeAddressValidator());
    }

    /// <summary>
    /// Returns an empty array when the included rules pass, and otherwise the message of each
    /// failure.
    /// </summary>
    public Func<PreauthorizeRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(ValidationContext<PreauthorizeRequest>.CreateWithOptions(model, x => x.IncludeProperties(propertyName)));
        if (result.IsValid)
            return Array.Empty<string>();
        return result.Errors.Select(e => e.ErrorMessage);
    };
}
