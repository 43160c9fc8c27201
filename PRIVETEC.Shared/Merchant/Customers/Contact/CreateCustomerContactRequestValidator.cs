/*
 * Validates a request to create a customer contact with FluentValidation. The first and last name
 * must each be non-empty and at most 128 characters, and the primary email, phone and address are
 * passed to the shared email, phone and address validators. ValidateValue runs the same rule set
 * limited to one named property, which suits checking a single form field.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Email;
using PRIVETEC.Shared.Phone;
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Customers.Contact;

public class CreateCustomerContactRequestValidator : AbstractValidator<CreateCustomerContactRequest>
{
    private const int
        NAME_MAX_LENGTH = 128;

    public CreateCustomerContactRequestValidator()
    {
        RuleFor(x => x.FirstName)
            .NotEmpty().WithMessage("Name is required")
            .MaximumLength(NAME_MAX_LENGTH).WithMessage($"Name cannot exceed {NAME_MAX_LENGTH} characters");

        RuleFor(x => x.LastName)
            .NotEmpty().WithMessage("Name is required")
            .MaximumLength(NAME_MAX_LENGTH).WithMessage($"Name cannot exceed {NAME_MAX_LENGTH} characters");

        RuleFor(x => x.PrimaryEmail)
            .SetValidator(new EmailAddressValidator());

        RuleFor(x => x.PrimaryPhone)
            .SetValidator(new PhoneNumberValidator());

        RuleFor(x => x.PrimaryAddress)
            .SetValidator(new AddressValidator());
    }

    /// <summary>
    /// Runs only the rules for the given property name, so ("FirstName", empty name) yields just
    /// ["Name is required"].
    /// </summary>
    public Func<CreateCustomerContactRequest, string, Task<IEnumerable<string>>> ValidateValue =>
        async (model, propertyName) =>
        {
            var result =
                await ValidateAsync(
                    ValidationContext<CreateCustomerContactRequest>.CreateWithOptions(model,
                        x => x.IncludeProperties(propertyName)));

            // Returns an empty sequence when the property passes, otherwise each failing rule's
            // message.
            return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
        };
}
