/*
 * Carries the fields needed to create a customer and checks them with FluentValidation: a name, a
 * business flag, and one primary email, phone and address. The request owns its validator, and
 * ValidationResult runs that validator on demand. The validator applies its own name rules and
 * passes the three contact objects to their own validators. ValidateValue reruns the same rules
 * limited to one named property and returns only the messages.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Email;
using PRIVETEC.Shared.Phone;
using System.Text.Json.Serialization;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers;

public class CreateCustomerRequest : IValidatable, IHasValidator<CreateCustomerRequestValidator>
{
    public Guid? BusinessPId { get; set; }
    public string? Name { get; set; }
    public bool IsBusiness { get; set; }
    
    /// <summary>
    /// Initialized to empty objects so that a freshly built request gives its child validators an
    /// instance rather than null.
    /// </summary>
    public CustomerEmail PrimaryEmail { get; set; } = new CustomerEmail();
    public CustomerPhone PrimaryPhone { get; set; } = new CustomerPhone();
    public CustomerAddress PrimaryAddress { get; set; } = new CustomerAddress();

    /// <summary>
    /// Recomputed on every read, so it reflects the current field values; JsonIgnore keeps it and
    /// the validator out of serialized payloads.
    /// </summary>
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    [JsonIgnore]
    public CreateCustomerRequestValidator Validator { get; } = new CreateCustomerRequestValidator();
}
public class CreateCustomerRequestValidator : AbstractValidator<CreateCustomerRequest>
{
    const int NAME_MAX_LENGTH = 128;
    public CreateCustomerRequestValidator()
    {
        // A null or empty name fails NotEmpty, while a 129-character name passes that check but
        // fails MaximumLength with the second message.
        RuleFor(x => x.Name)
            .NotEmpty()
            .WithMessage("Name is required")
            .MaximumLength(NAME_MAX_LENGTH)
            .WithMessage($"Name cannot exceed {NAME_MAX_LENGTH} characters");

        RuleFor(x => x.PrimaryEmail)
            .SetValidator(new EmailAddressValidator());

        RuleFor(x => x.PrimaryPhone)
            .SetValidator(new PhoneNumberValidator());

        RuleFor(x => x.PrimaryAddress)
            .SetValidator(new AddressValidator());
    }

    public Func<CreateCustomerRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        // IncludeProperties restricts the run to the named property, so one field can be checked
        // without reporting errors from the others; an empty sequence means that property is
        // valid.
        var result = await ValidateAsync(ValidationContext<CreateCustomerRequest>.CreateWithOptions((CreateCustomerRequest)model, x => x.IncludeProperties(propertyName)));
        return result.IsValid
        ? Array.Empty<string>()
        : result.Errors.Select(e => e.ErrorMessage);
    };
}
