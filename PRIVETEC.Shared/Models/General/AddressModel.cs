/*
 * Holds one postal address that can belong to a business, customer or contact through one of three
 * nullable parent ids. Data-annotation rules cover the form fields, and JSON-ignored properties
 * build text views of the address. The parameterless constructor and the factories start from
 * country US and a non-primary flag. The field-by-field constructor takes the country as given and
 * defaults to primary. Copy returns a separate instance holding the same values.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Models.General;

public class AddressModel : IAddress
{
    /// <summary>
    /// Parameterless construction presets Country to US. The With... factories inherit that default
    /// because their object initializers run after this constructor.
    /// </summary>
    public AddressModel()
    {
        Country = PRIVETEC.Shared.Enums.Country.US;
        IsPrimary = false;
    }
    public AddressModel(bool isPrimary)
    {
        Country = PRIVETEC.Shared.Enums.Country.US;
        IsPrimary = isPrimary;
    }

    public static AddressModel WithNoParentId(bool isPrimary = false) => new() { IsPrimary = isPrimary };
    public static AddressModel WithBusinessId(Guid? businessId, bool isPrimary = false) => new() { BusinessId = businessId, IsPrimary = isPrimary };
    public static AddressModel WithCustomerId(Guid? customerId, bool isPrimary = false) => new() { CustomerId = customerId, IsPrimary = isPrimary };
    public static AddressModel WithContactId(Guid? contactId, bool isPrimary = false) => new() { ContactId = contactId, IsPrimary = isPrimary };

    /// <summary>
    /// Unlike the other constructors, isPrimary defaults to true here and country is taken as
    /// passed, so a null country leaves the field null and fails the Required check.
    /// </summary>
    public AddressModel(string line1, string line2, string city, string postal, USState? state, Country? country, bool isPrimary = true)
    {
        Street1 = line1;
        Street2 = line2;
        City = city;
        Zipcode = postal;
        State = state;
        Country = country;
        IsPrimary = isPrimary;
    }

    #region Props
    public Guid? Id { get; set; }

    public Guid? BusinessId { get; set; }

    public Guid? CustomerId { get; set; }

    public Guid? ContactId { get; set; }

    public bool IsPrimary { get; set; }

    [Required(ErrorMessage = "Street address line 1 is required")]
    [MaxLength(200, ErrorMessage = "Street address line 1 cannot be longer than 200 characters")]
    public string Street1 { get; set; }

    [MaxLength(200, ErrorMessage = "Street address line 2 cannot be longer than 200 characters")]
    public string Street2 { get; set; }

    [Required(ErrorMessage = "City is required")]
    [MaxLength(100, ErrorMessage = "City cannot be longer than 100 characters")]
    public string City { get; set; }

    [Required(ErrorMessage = "Postal code is required")]
    [MaxLength(32, ErrorMessage = "Postal code cannot be longer than 32 characters")]
    public string Zipcode { get; set; }

    [Required(ErrorMessage = "State is required")]
    public USState? State { get; set; }


    [Required(ErrorMessage = "Country is required")]
    public Country? Country { get; set; }

    [JsonIgnore]
    public string Street { get => Street1 + "," + (Street2 != null ? Street2 + "," : ""); }

    [JsonIgnore]
    public string Area { get => $"{City}, {State}, {Zipcode}, {Country}"; }

    [JsonIgnore]
    public string FullAddress { get => Street + " " + Area; }

    [JsonIgnore]
    public Address Address { get => new(this.Street1, this.Street2, this.City, this.Zipcode, this.State, this.Country); }
    #endregion

    public AddressModel Copy()
    {
        return new AddressModel()
        {
            Id = Id,
            BusinessId = BusinessId,
            CustomerId = CustomerId,
            ContactId = ContactId,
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
