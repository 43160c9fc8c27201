/*
 * Represents one postal address of a customer contact, linked by ContactPId, and checked by the
 * shared AddressValidator whenever ValidationResult is read. Copy produces a separate instance, so
 * update requests can be edited without touching the source.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;
using System.Text.Json.Serialization;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers;

public class CustomerContactAddress : IDbAddress, IHasValidator<AddressValidator>
{
    public Guid? PublicId { get; set; }
    public Guid? ContactPId { get; set; }
    public bool IsPrimary { get; set; }
    public string? Street1 { get; set; }
    public string? Street2 { get; set; }
    public string? City { get; set; }
    public string? Zipcode { get; set; }
    public USState? State { get; set; }
    /// <summary>
    /// New instances start as US; Copy replaces this with whatever the source holds, including
    /// null.
    /// </summary>
    public Country? Country { get; set; } = Enums.Country.US;

    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    [JsonIgnore]
    public AddressValidator Validator { get; } = new AddressValidator();

    /// <summary>
    /// Field-by-field clone; the copy builds its own validator from the initializer instead of
    /// sharing this one.
    /// </summary>
    public CustomerContactAddress Copy()
    {
        return new CustomerContactAddress
        {
            PublicId = PublicId,
            ContactPId = ContactPId,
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
