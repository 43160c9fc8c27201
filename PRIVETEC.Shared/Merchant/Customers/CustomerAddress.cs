/*
 * Represents one postal address attached to a customer, linked by CustomerPId, checked by the
 * shared AddressValidator and duplicated through Copy. ValidationResult runs the validator against
 * the current fields each time it is read.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;
using System.Text.Json.Serialization;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers;

public class CustomerAddress : IDbAddress, IHasValidator<AddressValidator>
{
    public Guid? PublicId { get; set; }
    public Guid? CustomerPId { get; set; }
    public bool IsPrimary { get; set; }
    public string? Street1 { get; set; }
    public string? Street2 { get; set; }
    public string? City { get; set; }
    public string? Zipcode { get; set; }
    public USState? State { get; set; }
    /// <summary>
    /// Defaults to US for new instances; Copy overwrites it with the source's value, null included.
    /// </summary>
    public Country? Country { get; set; } = Enums.Country.US;

    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    [JsonIgnore]
    public AddressValidator Validator { get; } = new AddressValidator();

    /// <summary>
    /// Builds a new instance field by field, and the new object gets its own validator from the
    /// initializer rather than sharing this one.
    /// </summary>
    public CustomerAddress Copy()
    {
        return new CustomerAddress
        {
            PublicId = PublicId,
            CustomerPId = CustomerPId,
            IsPrimary = IsPrimary,
            Street1 = Street1,
            Street2 = Street2,
            City = City,
            Zipcode = Zipcode,
            State = State,
            Country = Country,
        };
    }
}
