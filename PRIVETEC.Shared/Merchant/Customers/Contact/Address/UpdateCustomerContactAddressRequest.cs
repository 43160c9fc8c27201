/*
 * Request body for changing an address on a customer contact, chosen by ContactAddressPId;
 * ValidationResult runs AddressValidator over the current fields.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers.Contact.Address;

public class UpdateCustomerContactAddressRequest : IAddress, IHasValidator<AddressValidator>, IValidatable
{
    public Guid? ContactPId { get; set; }
    public Guid? ContactAddressPId { get; set; }
    public string? Street1 { get; set; }
    public string? Street2 { get; set; }
    public string? City { get; set; }
    public string? Zipcode { get; set; }
    public USState? State { get; set; }
    /// <summary>
    /// Remains US when the payload leaves out Country; an explicit null overrides it.
    /// </summary>
    public Country? Country { get; set; } = Enums.Country.US;
    
    /// <summary>
    /// Re-runs validation on every read.
    /// </summary>
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    
    [JsonIgnore]
    public AddressValidator Validator { get; } = new();
}
