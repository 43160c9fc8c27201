/*
 * Holds one email address of a customer contact, linked by ContactPId. It is validated by
 * EmailAddressValidator each time ValidationResult is read, and cloned field by field through Copy
 * for update requests.
 */
using PRIVETEC.Shared.Email;
using System.Text.Json.Serialization;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers;

public class CustomerContactEmail : IDbEmailAddress, IHasValidator<EmailAddressValidator>
{
    public Guid? PublicId { get; set; }
    public Guid? ContactPId { get; set; }
    public bool IsPrimary { get; set; }
    public string? Email { get; set; }

    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    [JsonIgnore]
    public EmailAddressValidator Validator { get; } = new EmailAddressValidator();

    /// <summary>
    /// The clone gets a fresh validator instance rather than sharing this one, and the string value
    /// is shared because strings are immutable.
    /// </summary>
    public CustomerContactEmail Copy()
    {
        return new CustomerContactEmail
        {
            PublicId = PublicId,
            ContactPId = ContactPId,
            IsPrimary = IsPrimary,
            Email = Email,
        };
    }
}
