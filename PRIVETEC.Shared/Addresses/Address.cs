/*
 * Holds a postal address of six fields and checks it with FluentValidation. An Address can start
 * empty, from separate values, or from any other IAddress, and it builds display strings from its
 * fields. Each instance owns an AddressValidator, and reading ValidationResult runs every rule
 * again. AddressExtensions overwrites one IAddress with another in place. ValidateValue checks a
 * single property by name and returns only that property's error messages.
 */
using PRIVETEC.Shared.Contracts.Validation;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Exceptions;
using FluentValidation;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Addresses;

/// <summary>
/// Represents a physical address
/// </summary>
public class Address : IAddress, PRIVETEC.Shared.Contracts.Validation.IValidatableObject, IValidatable, IHasValidator<AddressValidator>
{

    /// <summary>
    /// Country keeps its US initializer here, and every other field starts as null.
    /// </summary>
    public Address()
    {
    }

    /// <summary>
    /// The country argument replaces the US default, so passing null leaves Country null, which the
    /// validator then rejects.
    /// </summary>
    public Address(string? street1, string? street2, string city, string? zipcode, USState? state, Country? country)
    {
        Street1 = street1;
        Street2 = street2;
        City = city;
        Zipcode = zipcode;
        State = state;
        Country = country;
    }

    /// <summary>
    /// Reads all six fields from the given address, so the argument must not be null.
    /// </summary>
    public Address(IAddress address)
    {
        Street1 = address.Street1;
        Street2 = address.Street2;
        City = address.City;
        Zipcode = address.Zipcode;
        State = address.State;
        Country = address.Country;
    }

    /// <summary>
    /// Address first line. Example: address street and number
    /// </summary>
    public string? Street1 { get; set; }

    /// <summary>
    /// Address second line. Example: unit number
    /// </summary>
    public string? Street2 { get; set; }

    /// <summary>
    /// City
    /// </summary>
    public string? City { get; set; }

    /// <summary>
    /// Zipcode
    /// </summary>
    public string? Zipcode { get; set; }

    /// <summary>
    /// US State
    /// </summary>
    public USState? State { get; set; }

    /// <summary>
    /// Country
    /// </summary>
    public Country? Country { get; set; } = Enums.Country.US;

    /// <summary>
    /// Get the first line of the address (Street + Street2)
    /// </summary>
    [JsonIgnore]
    public string AddressLine1 => Street1 + (Street2 != null ? " " + Street2 : "");

    /// <summary>
    /// Get the second line of the address (State, Country, Zipcode)
    /// </summary>
    [JsonIgnore]
    public string AddressLine2 => $"{City}, {State}, {Zipcode}, {Country}";

    /// <summary>
    /// Concatenate both address lines to produce the full address as string.
    /// </summary>
    [JsonIgnore]
    public string FullAddress => $"{AddressLine1}, {AddressLine2}";

    /// <summary>
    /// Validate object using <see cref="AddressValidator"/> validator class
    /// </summary>
    [JsonIgnore]
    public FluentValidation.Results.ValidationResult ValidationResult => Validator.Validate(this);



    /// <summary>
    /// Each Address creates its own validator when it is constructed.
    /// </summary>
    [JsonIgnore]
    public AddressValidator Validator { get; } = new();

    /// <summary>
    /// Assigns all six values to a new Address, including a null Country, because the object
    /// initializer runs after the US default.
    /// </summary>
    public Address Copy()
    {
        return new Address
        {
            Street1 = Street1,
            Street2 = Street2,
            City = City,
            Zipcode = Zipcode,
            State = State,
            Country = Country
        };
    }
}



public static class AddressExtensions
{
    /// <summary>
    /// Update physical address
    /// </summary>
    public static void UpdateAddress(this IAddress current, IAddress updated)
    {
        // Every field is overwritten, nulls included, so this replaces the current address and
        // does not merge the two.
        current.Street1 = updated.Street1;
        current.Street2 = updated.Street2;
        current.City = updated.City;
        current.Zipcode = updated.Zipcode;
        current.State = updated.State;
        current.Country = updated.Country;
    }
}

/// <summary>
/// Validates against IAddress, so any implementation can be checked, not only Address.
/// </summary>
public class AddressValidator : AbstractValidator<IAddress>
{
    /// <summary>
    /// Each limit is used both in its MaximumLength rule and in its error text.
    /// </summary>
    public const int STREET1_MAX_LENGTH = 200;
    public const int STREET2_MAX_LENGTH = 200;
    public const int CITY_MAX_LENGTH = 100;
    public const int ZIPCODE_MAX_LENGTH = 32;

    public const string STREET1_REQUIRED = "Street 1 is required";
    public const string CITY_REQUIRED = "City is required";
    public const string ZIPCODE_REQUIRED = "Zipcode is required";
    public const string STATE_REQUIRED = "State is required";
    public const string COUNTRY_REQUIRED = "Country is required";

    /// <summary>
    /// These are static readonly rather than const because they interpolate int constants into the
    /// text.
    /// </summary>
    public static readonly string STREET1_MAX_LENGTH_EXCEEDED = $"Street 1 cannot be longer than {STREET1_MAX_LENGTH} characters";
    public static readonly string STREET2_MAX_LENGTH_EXCEEDED = $"Street 2 cannot be longer than {STREET2_MAX_LENGTH} characters";
    public static readonly string CITY_MAX_LENGTH_EXCEEDED = $"City cannot be longer than {CITY_MAX_LENGTH} characters";
    public static readonly string ZIPCODE_MAX_LENGTH_EXCEEDED = $"Zipcode cannot be longer than {ZIPCODE_MAX_LENGTH} characters";



    /// <summary>
    /// Street1, City and Zipcode must be non-empty and within their limits, Street2 is optional but
    /// limited to 200 characters, and State and Country only need to be non-null. For example, a
    /// 33-character Zipcode fails with ZIPCODE_MAX_LENGTH_EXCEEDED.
    /// </summary>
    public AddressValidator()
    {
        // Street 1
        RuleFor(x => x.Street1)
            .NotEmpty().WithMessage(STREET1_REQUIRED)
            .MaximumLength(STREET1_MAX_LENGTH).WithMessage(STREET1_MAX_LENGTH_EXCEEDED);

        // Street 2
        RuleFor(x => x.Street2)
            .MaximumLength(STREET2_MAX_LENGTH).WithMessage(STREET2_MAX_LENGTH_EXCEEDED);

        // City
        RuleFor(x => x.City)
            .NotEmpty().WithMessage(CITY_REQUIRED)
            .MaximumLength(CITY_MAX_LENGTH).WithMessage(CITY_MAX_LENGTH_EXCEEDED);

        // Zipcode
        RuleFor(x => x.Zipcode)
            .NotEmpty().WithMessage(ZIPCODE_REQUIRED)
            .MaximumLength(ZIPCODE_MAX_LENGTH).WithMessage(ZIPCODE_MAX_LENGTH_EXCEEDED);

        // State
        RuleFor(x => x.State)
                .NotNull().WithMessage(STATE_REQUIRED);

        // Country
        RuleFor(x => x.Country)
            .NotNull().WithMessage(COUNTRY_REQUIRED);
    }

    public Func<IAddress, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        // IncludeProperties limits the run to the named property's rules. For example, "City" with
        // an empty City yields only CITY_REQUIRED.
        var result = await ValidateAsync(ValidationContext<IAddress>.CreateWithOptions((IAddress)model, x => x.IncludeProperties(propertyName)));
        // A valid result returns an empty array instead of null, so callers can always enumerate
        // it.
        if (result.IsValid)
            return Array.Empty<string>();
        return result.Errors.Select(e => e.ErrorMessage);
    };
}
