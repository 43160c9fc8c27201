/*
 * Describes search criteria for businesses by status, onboarding step and creation dates, stored
 * in UTC with local-time views for editing. The validator reads the local views to reject a range
 * whose start is after its end. Its ValidateValue delegate checks one named property at a time,
 * and Copy returns a separate filter with its own validator.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Garridex;
using FluentValidation;
using FluentValidation.Results;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Business;

public class BusinessFilter(BusinessStatus? status = null)
{
    public BusinessStatus? Status { get; set; } = status;
    public CheckOnboardingStep? CheckOnboardingStep { get; set; }
    public DateTime? CreatedBeforeDateUtc { get; set; }
    public DateTime? CreatedAfterDateUtc { get; set; }
    public DateTime? DateCreatedUtc { get; set; }
    [JsonIgnore]
    public DateTime? CreatedBeforeDateLocal { get => CreatedBeforeDateUtc?.ToLocalTime(); set => CreatedBeforeDateUtc = value?.ToUniversalTime(); }
    [JsonIgnore]
    public DateTime? CreatedAfterDateLocal { get => CreatedAfterDateUtc?.ToLocalTime(); set => CreatedAfterDateUtc = value?.ToUniversalTime(); }
    [JsonIgnore]
    public DateTime? DateCreatedLocal { get => DateCreatedUtc?.ToLocalTime(); set => DateCreatedUtc = value?.ToUniversalTime(); }
    [JsonIgnore]
    public BusinessFilterValidator Validator { get; } = new();
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    public BusinessFilter Copy()
    {
        return new BusinessFilter
        {
            Status = Status,
            CheckOnboardingStep = CheckOnboardingStep,
            CreatedBeforeDateUtc = CreatedBeforeDateUtc,
            CreatedAfterDateUtc = CreatedAfterDateUtc,
            DateCreatedUtc = DateCreatedUtc,
        };
    }
}

public class BusinessFilterValidator : AbstractValidator<BusinessFilter>
{
    public BusinessFilterValidator()
    {
        // Both rules test the same pair and are skipped when either date is missing, so a reversed
        // range, such as before 1 March with after 5 March, reports an error on each field.
        RuleFor(x => x.CreatedBeforeDateLocal)
            .GreaterThanOrEqualTo(x => x.CreatedAfterDateLocal)
            .When(x => x.CreatedBeforeDateLocal is not null && x.CreatedAfterDateLocal is not null)
            .WithMessage("Created Before Date must be later than Created After Date");

        RuleFor(x => x.CreatedAfterDateLocal)
            .LessThanOrEqualTo(x => x.CreatedBeforeDateLocal)
            .When(x => x.CreatedBeforeDateLocal is not null && x.CreatedAfterDateLocal is not null)
            .WithMessage("Created After Date must be later than Created Before Date");
    }
    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        // Only rules on the named property run, and a model that is not a BusinessFilter makes the
        // cast throw.
        var res = await ValidateAsync(ValidationContext<BusinessFilter>.CreateWithOptions((BusinessFilter)model, x => x.IncludeProperties(propertyName)));
        return res.IsValid ? [] : res.Errors.Select(e => e.ErrorMessage);
    };
}
