/*
 * Carries a contractor to and from the payroll provider as System.Text.Json, using provider field
 * names and JsonCheckDateConverter on StartDate and DOB. The type has no validation attributes, so
 * no rules are enforced on it here. FullName is built from the person-name fields for display, and
 * Copy makes an editable duplicate with its own address.
 */
using PRIVETEC.Shared.DTOs.Check.Onboard;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.JsonConverters;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Contractor;

/// <summary>
/// Contractor record sent to and read from the payroll provider.
/// </summary>
public class CheckContractor
{
    #region General

    [JsonPropertyName("id")]
    public string? Id { get; set; }


    /// <summary>
    /// Holds the company's provider id as a string, not a CheckCompany object.
    /// </summary>
    [JsonPropertyName("company")]
    public string? Company { get; set; }


    [JsonPropertyName("type")]
    public CheckContractorType? Type { get; set; }


    [JsonPropertyName("payment_method_preference")]
    public CheckPaymentMethod? PaymentMethod { get; set; }


    [JsonPropertyName("start_date")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime? StartDate { get; set; }


    [JsonPropertyName("dob")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime? DOB { get; set; }


    /// <summary>
    /// Defaults to true, so a record deserialized without "active" counts as active.
    /// </summary>
    [JsonPropertyName("active")]
    public bool Active { get; set; } = true;

    #endregion




    #region Name

    [JsonPropertyName("first_name")]
    public string? FirstName { get; set; }


    [JsonPropertyName("middle_name")]
    public string? MiddleName { get; set; }


    [JsonPropertyName("last_name")]
    public string? LastName { get; set; }


    /// <summary>
    /// FullName ignores this field. A contractor with only a business name therefore gets a
    /// FullName of a single space, because null first and last names interpolate to empty text.
    /// </summary>
    [JsonPropertyName("business_name")]
    public string? BusinessName { get; set; }


    /// <summary>
    /// Not serialized. A blank middle name is skipped, so there is never a double space.
    /// </summary>
    [JsonIgnore]
    public string? FullName => string.IsNullOrWhiteSpace(MiddleName)
        ? $"{FirstName} {LastName}"
        : $"{FirstName} {MiddleName} {LastName}";

    #endregion




    #region Contact

    [JsonPropertyName("email")]
    public string? Email { get; set; }


    /// <summary>
    /// Starts as an empty address, so Copy can call Address.Copy() on a newly constructed
    /// contractor.
    /// </summary>
    [JsonPropertyName("address")]
    public CheckAddress Address { get; set; } = new();

    #endregion




    #region Tax

    /// <summary>
    /// Both tax fields are plain strings with no format or length check in this type.
    /// </summary>
    [JsonPropertyName("ssn_last_four")]
    public string? SSNLastFour { get; set; }


    [JsonPropertyName("ein")]
    public string? EIN { get; set; }

    #endregion




    #region Related Models

    [JsonPropertyName("onboard")]
    public CheckOnboard? Onboard { get; set; }

    #endregion




    #region Methods

    /// <summary>
    /// Address gets a new instance; Onboard is shared with the original.
    /// </summary>
    public CheckContractor Copy()
    {
        return new CheckContractor
        {
            Id = Id,
            Company = Company,
            Type = Type,
            PaymentMethod = PaymentMethod,
            StartDate = StartDate,
            DOB = DOB,
            Active = Active,
            FirstName = FirstName,
            MiddleName = MiddleName,
            LastName = LastName,
            BusinessName = BusinessName,
            Email = Email,
            SSNLastFour = SSNLastFour,
            EIN = EIN,
            Address = Address.Copy(),
            Onboard = Onboard,
        };
    }

    #endregion
}
