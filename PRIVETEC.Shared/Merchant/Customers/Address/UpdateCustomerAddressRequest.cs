/*
 * Request body for changing an existing customer address; CustomerAddressPId selects the address,
 * and ValidationResult runs AddressValidator over the current fields.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers.Address;

public class UpdateCustomerAddressRequest : IAddress, IHasValidator<AddressValidator>, IValidatable
{
    public Guid? CustomerPId { get; set; }
    public Guid? CustomerAddressPId { get; set; }
    public string? Street1 { get; set; }
    public string? Street2 { get; set; }
    public string? City { get; set; }
    public string? Zipcode { get; set; }
    public USState? State { get; set; }
    /// <summary>
    /// Left as US if the payload omits Country; an explicit null overrides it.
    /// </summary>
    public Country? Country { get; set; } = Enums.Country.US;

    /// <summary>
    /// Revalidates on each read.
    /// </summary>
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    
    [JsonIgnore]
    public AddressValidator Validator { get; } = new();
}
