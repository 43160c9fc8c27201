/*
 * Request to change an existing customer phone, located by the customer id and the phone id.
 * PhoneNumberValidator checks the request again each time ValidationResult is read, as when
 * creating a phone.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Phone;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers.Phone;

public class UpdateCustomerPhoneRequest : IPhoneNumber, IValidatable, IHasValidator<PhoneNumberValidator>
{
    public Guid? CustomerPId { get; set; }
    public Guid? CustomerPhonePId { get; set; }

    public string Phone { get; set; }

    // Validation (validation is the same as our Contact class).
    [JsonIgnore]
    public ValidationResult ValidationResult => this.Validator.Validate(this);
    [JsonIgnore]
    public PhoneNumberValidator Validator { get; } = new();
}
