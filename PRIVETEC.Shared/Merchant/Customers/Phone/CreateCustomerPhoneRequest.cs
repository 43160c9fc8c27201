/*
 * Request to add one phone number to a customer. It implements IPhoneNumber and is checked by the
 * PhoneNumberValidator that UpdateCustomerRequestValidator also applies to each phone, afresh on
 * every ValidationResult read.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Phone;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers.Phone;

public class CreateCustomerPhoneRequest : IPhoneNumber, IValidatable, IHasValidator<PhoneNumberValidator>
{
    public Guid? CustomerPId { get; set; }

    public string Phone { get; set; }

    // Validation (validation is the same as our Contact class).
    [JsonIgnore]
    public ValidationResult ValidationResult => this.Validator.Validate(this);
    [JsonIgnore]
    public PhoneNumberValidator Validator { get; } = new();
}
