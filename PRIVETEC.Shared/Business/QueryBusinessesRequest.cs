using PRIVETEC.Shared.Contracts.Validation;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Garridex;
using FluentValidation;

namespace PRIVETEC.Shared.Business;

/// <summary>
/// Sent by the Merchants Panel and by the Admin to the API when requesting Merchants.
/// </summary>
public class QueryBusinessesRequest : IHasValidator<QueryBusinessesRequestValidator>, IValidatable
{
    /// <summary>
    /// Filter by Partner Id
    /// </summary>
    public Guid? PartnerPId { get; set; }

    /// <summary>
    /// Corporation id of parent company
    /// </summary>
    public Guid? CorporationPId { get; set; }

    /// <summary>
    /// Business status
    /// </summary>
    public  BusinessStatus? Status { get; set; }

    /// <summary>
    /// Indicator of whether the business payroll is live.
    /// </summary>
    public bool? PayrollActivated { get; set; }

    /// <summary>
    /// Indicator of whether the business merchant account is live.
    /// </summary>
    public bool? MerchantActivated { get; set; }

    /// <summary>
    /// Current Payroll onboarding step.
    /// </summary>
    public CheckOnboardingStep? PayrollOnboardingStep { get; set; }

    /// <summary>
    /// Current Merchant onboarding step.
    /// </summary>
    public MerchantOnboardingStatus ? MerchantOnboardingStatus { get; set; }

    /// <summary>
    /// Payroll onboarding must be completed after certain Date
    /// </summary>
    public DateTimeOffset? PayrollOnboardingCompletedAfter { get; set; }

    /// <summary>
    /// Payroll onboarding must be completed before certain Date
    /// </summary>
    public DateTimeOffset? PayrollOnboardingCompletedBefore { get; set; }

    /// <summary>
    /// Merchant account must be approved after certain Date
    /// </summary>
    public DateTimeOffset? MerchantOnboardingCompletedAfter { get; set; }

    /// <summary>
    /// Merchant account must be approved before certain Date
    /// </summary>
    public DateTimeOffset? MerchantOnboardingCompletedBefore { get; set; }

    /// <summary>
    /// Date record created after certain Date
    /// </summary>
    public DateTimeOffset? CreatedAfter { get; set; }
    /// <summary>
    /// Date record created before certain Date
    /// </summary>
    public DateTimeOffset? CreatedBefore { get; set; }

    /// <summary>
    /// Validate object using <see cref="QueryBusinessesRequestValidator"/> validator class
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public FluentValidation.Results.ValidationResult ValidationResult => Validator.Validate(this);



    /// <summary>
    /// Copies every filter field into a new instance so one can be changed without touching the
    /// other; a property added to the class must also be added here or the copy silently drops it.
    /// </summary>
    public QueryBusinessesRequest Copy()
    {
        return new QueryBusinessesRequest()
        {
            PartnerPId = PartnerPId,
            CorporationPId = CorporationPId,
            Status = Status,
            PayrollActivated = PayrollActivated,
            MerchantActivated = MerchantActivated,
            PayrollOnboardingStep = PayrollOnboardingStep,
            MerchantOnboardingStatus = MerchantOnboardingStatus,
            PayrollOnboardingCompletedAfter = PayrollOnboardingCompletedAfter,
            PayrollOnboardingCompletedBefore = PayrollOnboardingCompletedBefore,
            MerchantOnboardingCompletedAfter = MerchantOnboardingCompletedAfter,
            MerchantOnboardingCompletedBefore = MerchantOnboardingCompletedBefore,
            CreatedAfter = CreatedAfter,
            CreatedBefore = CreatedBefore
        };
    }

    /// <summary>
    /// Each request owns its own validator instance, created with the object and excluded from JSON
    /// so it never goes over the wire.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public QueryBusinessesRequestValidator Validator { get; } = new();
}


/// <summary>
/// Declares no rules of its own, so every instance passes validation; rules added later are also
/// what ValidateValue runs.
/// </summary>
public class QueryBusinessesRequestValidator : AbstractValidator<QueryBusinessesRequest>
{
    /// <summary>
    /// Validates just the named property and returns its error messages, or an empty array when
    /// that property passes; no rule exists here, so it currently always returns empty.
    /// </summary>
    public Func<QueryBusinessesRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        // IncludeProperties limits the run to rules on propertyName, so errors on other fields are
        // ignored.
        var result = await ValidateAsync(ValidationContext<QueryBusinessesRequest>.CreateWithOptions((QueryBusinessesRequest)model, x => x.IncludeProperties(propertyName)));
        if (result.IsValid)
            return Array.Empty<string>();
        return result.Errors.Select(e => e.ErrorMessage);
    };
}
