/*
 * Carries a company to and from the payroll provider as System.Text.Json, with each property's
 * wire name set by attribute and StartDate read and written through JsonCheckDateConverter.
 * Data-annotation attributes hold the form rules, and IsValid checks them through ModelValidator
 * on the company and separately on its Address. Copy gives an editable duplicate whose address can
 * change without touching the original. The nested classes mirror the provider's implementation
 * status down to the KYB step.
 */
using PRIVETEC.Shared.DTOs.Check.Onboard;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.JsonConverters;
using PRIVETEC.Shared.Validators;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Company;

/// <summary>
/// Company record sent to and read from the payroll provider. Validation comes from data
/// annotations on this type and on Address, re-evaluated on every access.
/// </summary>
public class CheckCompany
{
    #region General

    [JsonPropertyName("id")]
    public string? Id { get; set; }


    /// <summary>
    /// Required rejects null, empty and whitespace-only text. MaxLength counts characters, so 255
    /// passes and 256 fails.
    /// </summary>
    [Required(ErrorMessage = "Legal name is required")]
    [MaxLength(255, ErrorMessage = "Legal name cannot be longer than 255 characters")]
    [JsonPropertyName("legal_name")]
    public string? LegalName { get; set; }


    /// <summary>
    /// Optional: MaxLength lets null through, so only a set name over 255 characters fails.
    /// </summary>
    [MaxLength(255, ErrorMessage = "DBA name cannot be longer than 255 characters")]
    [JsonPropertyName("trade_name")]
    public string? TradeName { get; set; }


    /// <summary>
    /// On a nullable enum, Required fails only for null, and any enum value passes.
    /// </summary>
    [Required(ErrorMessage = "Business type is required")]
    [JsonPropertyName("business_type")]
    public CheckBusinessType? BusinessType { get; set; }


    [Required(ErrorMessage = "Industry is required")]
    [JsonPropertyName("industry_type")]
    public CheckIndustry? Industry { get; set; }


    [Required(ErrorMessage = "Pay frequency is required")]
    [JsonPropertyName("pay_frequency")]
    public CheckPayFrequency? PayFrequency { get; set; }


    /// <summary>
    /// Has no Required attribute, so a company can be valid without a processing period.
    /// </summary>
    [JsonPropertyName("processing_period")]
    public CheckProcessingPeriod? ProcessingPeriod { get; set; }


    [Required(ErrorMessage = "Start date is required")]
    [JsonPropertyName("start_date")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime? StartDate { get; set; }


    /// <summary>
    /// Defaults to true, so a record deserialized without "active" counts as active.
    /// </summary>
    [JsonPropertyName("active")]
    public bool Active { get; set; } = true;

    #endregion




    #region Contact

    /// <summary>
    /// EmailAddress lets null through, so an absent email is reported once, by Required.
    /// </summary>
    [Required(ErrorMessage = "Email is required")]
    [EmailAddress(ErrorMessage = "Enter a valid email")]
    [JsonPropertyName("email")]
    public string? Email { get; set; }


    /// <summary>
    /// Only presence is checked, and the phone text has no format rule.
    /// </summary>
    [Required(ErrorMessage = "Phone is required")]
    [JsonPropertyName("phone")]
    public string? Phone { get; set; }


    [JsonPropertyName("website")]
    public string? Website { get; set; }


    /// <summary>
    /// Required sees only the reference, which the initializer makes non-null. The address fields
    /// themselves are checked by the second ModelValidator call in IsValid.
    /// </summary>
    [Required(ErrorMessage = "Address is required")]
    [JsonPropertyName("address")]
    public CheckAddress Address { get; set; } = new();

    #endregion




    #region Status

    [JsonPropertyName("onboard")]
    public CheckOnboard? Onboard { get; set; }


    [JsonPropertyName("implementation")]
    public CheckImplementation? Implementation { get; set; }

    #endregion




    #region Validators

    /// <summary>
    /// Runs both validations anew on each read.
    /// </summary>
    [JsonIgnore]
    public bool IsValid => ModelValidator.Validate(this).Succeeded && ModelValidator.Validate(Address).Succeeded;

    #endregion




    #region Methods

    /// <summary>
    /// Address gets a new instance; Onboard and Implementation are shared with the original.
    /// </summary>
    public CheckCompany Copy()
    {
        return new CheckCompany
        {
            Id = Id,
            LegalName = LegalName,
            TradeName = TradeName,
            BusinessType = BusinessType,
            Industry = Industry,
            PayFrequency = PayFrequency,
            ProcessingPeriod = ProcessingPeriod,
            StartDate = StartDate,
            Active = Active,
            Email = Email,
            Phone = Phone,
            Website = Website,
            Address = Address.Copy(),
            Onboard = Onboard,
            Implementation = Implementation,
        };
    }

    #endregion




    #region Supporting Classes

    /// <summary>
    /// The provider's implementation progress of the company, with the KYB step among the
    /// remaining steps.
    /// </summary>
    public class CheckImplementation
    {
        /// <summary>
        /// Non-nullable, so JSON without "status" leaves the enum at its default value.
        /// </summary>
        [JsonPropertyName("status")]
        public CheckImplementationStatus Status { get; set; }


        [JsonPropertyName("remaining_steps")]
        public CheckImplementationSteps? RemainingSteps { get; set; }
    }


    public class CheckImplementationSteps
    {
        [JsonPropertyName("kyb")]
        public CheckImplementationStep? KYB { get; set; }
    }


    public class CheckImplementationStep
    {
        /// <summary>
        /// As with the implementation status, a missing "status" leaves the enum's default value.
        /// </summary>
        [JsonPropertyName("status")]
        public CheckKYBStatus Status { get; set; }
    }

    #endregion
}
