/*
 * Request to change an existing customer email, located by the customer id and the email id.
 * EmailAddressValidator checks the request again on every ValidationResult read, the same check
 * used when creating an email.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Email;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers.Email;

public class UpdateCustomerEmailRequest : IEmailAddress, IValidatable, IHasValidator<EmailAddressValidator>
{
    public Guid? CustomerPId { get; set; }
    public Guid? CustomerEmailPId { get; set; }


    public string Email { get; set; }

    // Validation (validation is the same as our Contact class).
    [JsonIgnore]
    public ValidationResult ValidationResult => this.Validator.Validate(this);
    [JsonIgnore]
    public EmailAddressValidator Validator { get; } = new();
}
