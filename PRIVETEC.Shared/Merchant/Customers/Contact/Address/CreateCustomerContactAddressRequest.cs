/*
 * Request body for adding an address to a customer contact; reading ValidationResult runs its own
 * AddressValidator on the current fields.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers.Contact.Address;

public class CreateCustomerContactAddressRequest : IAddress, IHasValidator<AddressValidator>, IValidatable
{
    public Guid? ContactPId { get; set; }
    public string? Street1 { get; set; }
    public string? Street2 { get; set; }
    public string? City { get; set; }
    public string? Zipcode { get; set; }
    public USState? State { get; set; }
    /// <summary>
    /// Keeps US when Country is absent from the payload; an explicit null replaces it.
    /// </summary>
    public Country? Country { get; set; } = Enums.Country.US;
    
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    
    [JsonIgnore]
    public AddressValidator Validator { get; } = new();
}
