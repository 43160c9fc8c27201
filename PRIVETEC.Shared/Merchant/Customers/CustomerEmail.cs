/*
 * Holds one email address of a customer, linked by CustomerPId. It is validated by
 * EmailAddressValidator on each read of ValidationResult, and cloned through Copy when
 * Customer.UpdateRequest builds its lists.
 */
using PRIVETEC.Shared.Email;
using System.Text.Json.Serialization;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers;

public class CustomerEmail : IDbEmailAddress, IHasValidator<EmailAddressValidator>
{
    public Guid? PublicId { get; set; }
    public Guid? CustomerPId { get; set; }
    public bool IsPrimary { get; set; }
    public string? Email { get; set; }

    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    [JsonIgnore]
    public EmailAddressValidator Validator { get; } = new EmailAddressValidator();

    /// <summary>
    /// The clone gets its own validator from the initializer, so the original and the copy share no
    /// mutable state.
    /// </summary>
    public CustomerEmail Copy()
    {
        return new CustomerEmail
        {
            PublicId = PublicId,
            CustomerPId = CustomerPId,
            IsPrimary = IsPrimary,
            Email = Email,
        };
    }
}
