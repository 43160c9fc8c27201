/*
 * Holds a phone number to add to a contact, where ContactPId selects the contact. It validates
 * itself with PhoneNumberValidator, and its validation members are left out of JSON.
 */
using FluentValidation.Results;
using PRIVETEC.Shared.Phone;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Merchant.Customers.Contact.Phone;

public class CreateCustomerContactPhoneRequest : IPhoneNumber, IValidatable, IHasValidator<PhoneNumberValidator>
{
    public Guid? ContactPId { get; set; }

    public string Phone { get; set; }

    /// <summary>
    /// Validation runs again on every read, so the result reflects the current Phone value.
    /// </summary>
    [JsonIgnore] public ValidationResult ValidationResult => Validator.Validate(this);
    [JsonIgnore] public PhoneNumberValidator Validator { get; } = new();
}
