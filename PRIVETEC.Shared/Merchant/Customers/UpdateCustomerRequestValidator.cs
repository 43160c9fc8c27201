/*
 * FluentValidation rules for UpdateCustomerRequest. Name must be non-empty and at most 128
 * characters, and each list entry is passed to the email, phone or address validator that matches
 * it. ValidateValue applies these same rules to one property at a time.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Email;
using PRIVETEC.Shared.Phone;
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Customers;

public class UpdateCustomerRequestValidator : AbstractValidator<UpdateCustomerRequest>
{
    private const int NAME_MAX_LENGTH = 128;
    public UpdateCustomerRequestValidator()
    {
        RuleFor(x => x.Name)
            .NotEmpty().WithMessage("Name is required")
            .MaximumLength(NAME_MAX_LENGTH).WithMessage($"Name cannot exceed {NAME_MAX_LENGTH} characters");

        // Only validate these items if they exist
        RuleForEach(x => x.Emails).SetValidator(new EmailAddressValidator());
        RuleForEach(x => x.Phones).SetValidator(new PhoneNumberValidator());
        RuleForEach(x => x.Addresses).SetValidator(new AddressValidator());
    }
    /// <summary>
    /// Each read returns a new delegate that runs only the rules of the given property path. For
    /// example, "Name" with a 129-character name yields "Name cannot exceed 128 characters", and a
    /// valid value yields an empty array.
    /// </summary>
    public Func<UpdateCustomerRequest, string, Task<IEnumerable<string>>> ValidateValue =>
        async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<UpdateCustomerRequest>
                .CreateWithOptions((UpdateCustomerRequest)model, x => x.IncludeProperties(propertyName)));

            return result.IsValid ? Array.Empty<string>() : result.Errors.Select(e => e.ErrorMessage);
        };
}
