/*
 * Request body for changing a contact email chosen by ContactEmailPId; ValidationResult reruns
 * EmailAddressValidator on each read.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Email;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers.Contact.Email;

public class UpdateCustomerContactEmailRequest : IEmailAddress, IValidatable, IHasValidator<EmailAddressValidator>
{
    public Guid? ContactPId { get; set; }
    public Guid? ContactEmailPId { get; set; }
    public string? Email { get; set; } 
    
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    
    /// <summary>
    /// Created once per request object and excluded from JSON.
    /// </summary>
    [JsonIgnore]
    public EmailAddressValidator Validator { get; } = new();
}
