/*
 * Request to add one email address to a customer. It implements IEmailAddress and is checked by
 * the EmailAddressValidator that UpdateCustomerRequestValidator also applies to each customer
 * email, afresh on every ValidationResult read.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Email;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers.Email;

public class CreateCustomerEmailRequest : IEmailAddress, IValidatable, IHasValidator<EmailAddressValidator>
{
    public Guid? CustomerPId { get; set; }

    public string Email { get; set; }

    // Validation (validation is the same as our Contact class).
    [JsonIgnore]
    public ValidationResult ValidationResult => this.Validator.Validate(this);
    [JsonIgnore]
    public EmailAddressValidator Validator { get; } = new();
}
