/*
 * Request body for adding an email to a contact; ValidationResult runs EmailAddressValidator over
 * the current fields each time it is read.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Email;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers.Contact.Email;

public class CreateCustomerContactEmailRequest : IEmailAddress, IValidatable, IHasValidator<EmailAddressValidator>
{
    public Guid? ContactPId { get; set; }
    public string? Email { get; set; }
 
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    
    [JsonIgnore]
    public EmailAddressValidator Validator { get; } = new();
}
