/*
 * Request body for changing a contact phone chosen by ContactPhonePId; ValidationResult reruns
 * PhoneNumberValidator on each read.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Phone;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers.Contact.Phone;

public class UpdateCustomerContactPhoneRequest : IPhoneNumber, IValidatable, IHasValidator<PhoneNumberValidator>
{
    public Guid? ContactPId { get; set; }
    public Guid? ContactPhonePId { get; set; }
    public string? Phone { get; set; }
    
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    
    /// <summary>
    /// Created once per request object and excluded from JSON.
    /// </summary>
    [JsonIgnore]
    public PhoneNumberValidator Validator { get; } = new();
}
