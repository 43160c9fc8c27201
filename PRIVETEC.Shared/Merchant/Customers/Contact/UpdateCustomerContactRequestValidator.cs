/*
 * Validates a contact update with FluentValidation. The first and last name must each be non-empty
 * and at most 128 characters. Every element of the email, phone and address lists is checked by
 * the shared validator for its type, and empty lists raise no errors. ValidateValue reruns the
 * rules limited to one named property, which suits checking a single form field.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Email;
using PRIVETEC.Shared.Phone;
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Customers.Contact;

public class UpdateCustomerContactRequestValidator : AbstractValidator<UpdateCustomerContactRequest>
{
    private const int
        NAME_MAX_LENGTH = 128;

    public UpdateCustomerContactRequestValidator()
    {
        RuleFor(x => x.FirstName)
            .NotEmpty().WithMessage("Name is required")
            .MaximumLength(NAME_MAX_LENGTH).WithMessage($"Name cannot exceed {NAME_MAX_LENGTH} characters");

        RuleFor(x => x.LastName)
            .NotEmpty().WithMessage("Name is required")
            .MaximumLength(NAME_MAX_LENGTH).WithMessage($"Name cannot exceed {NAME_MAX_LENGTH} characters");

        // Each email is validated on its own, and failures are reported under indexed names such
        // as "Emails[1]".
        RuleForEach(x => x.Emails)
            .SetValidator(new EmailAddressValidator());

        RuleForEach(x => x.Phones)
            .SetValidator(new PhoneNumberValidator());

        RuleForEach(x => x.Addresses)
            .SetValidator(new AddressValidator());
    }

    /// <summary>
    /// Limits validation to rules for the named property. Passing "Phones" checks every phone entry
    /// and returns their messages, or an empty sequence when all pass.
    /// </summary>
    public Func<UpdateCustomerContactRequest, string, Task<IEnumerable<string>>> ValidateValue =>
        async (model, propertyName) =>
        {
            var result =
                await ValidateAsync(
                    ValidationContext<UpdateCustomerContactRequest>.CreateWithOptions(model,
                        x => x.IncludeProperties(propertyName)));

            return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
        };
}
