/*
 * Holds one phone number of a customer, linked by CustomerPId. It is validated by
 * PhoneNumberValidator on each read of ValidationResult, and cloned through Copy when
 * Customer.UpdateRequest builds its lists.
 */
using PRIVETEC.Shared.Phone;
using System.Text.Json.Serialization;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers;

public class CustomerPhone : IDbPhoneNumber, IHasValidator<PhoneNumberValidator>
{
    public Guid? PublicId { get; set; }
    public Guid? CustomerPId { get; set; }
    public bool IsPrimary { get; set; }
    public string? Phone { get; set; }

    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    [JsonIgnore]
    public PhoneNumberValidator Validator { get; } = new PhoneNumberValidator();

    /// <summary>
    /// The clone gets its own validator from the initializer, so the original and the copy share no
    /// mutable state.
    /// </summary>
    public CustomerPhone Copy()
    {
        return new CustomerPhone
        {
            PublicId = PublicId,
            CustomerPId = CustomerPId,
            IsPrimary = IsPrimary,
            Phone = Phone,
        };
    }
}
