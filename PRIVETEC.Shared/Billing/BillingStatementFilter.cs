using PRIVETEC.Shared.Contracts.Validation;
using FluentValidation;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Billing;

/// <summary>
/// Billing Statement Filter for querying billings.
/// </summary>
public class BillingStatementFilter 
{

    /// <summary>
    /// The validator lives with the filter and is kept out of JSON.
    /// </summary>
    [JsonIgnore]
    public BillingStatementFilterValidator Validator { get; } = new();

    public BillingStatementFilter()
    {
    }

    /// <summary>
    /// Starts a filter scoped to one business with every date filter left open.
    /// </summary>
    public BillingStatementFilter(Guid? businessPId)
    {
        BusinessPId = businessPId;
    }

    /// <summary>
    /// Business Public Id.
    /// </summary>
    public Guid? BusinessPId { get; set; }

    /// <summary>
    /// Filter must be Created Before Certain Date (UTC)
    /// </summary>
    public DateTime? CreatedBeforeDateUtc { get; set; }

    /// <summary>
    /// Filter must be Created After Certain Date (UTC)
    /// </summary>
    public DateTime? CreatedAfterDateUtc { get; set; }

    /// <summary>
    /// Filter must be created on Certain Date (UTC)
    /// </summary>
    public DateTime? DateCreatedUtc { get; set; }

    /// <summary>
    /// Filter must be created on Certain Month
    /// </summary>
    public DateTime? BillingMonth { get; set; }




    /// <summary>
    /// Filter must be Created Before Certain Date (Local Time)
    /// </summary>
    [JsonIgnore]
    public DateTime? CreatedBeforeDateLocal { get => CreatedBeforeDateUtc?.ToLocalTime(); set => CreatedBeforeDateUtc = value?.ToUniversalTime(); }

    /// <summary>
    /// Filter must be Created After Certain Date (Local Time)
    /// </summary>
    [JsonIgnore]
    public DateTime? CreatedAfterDateLocal { get => CreatedAfterDateUtc?.ToLocalTime (); set => CreatedAfterDateUtc = value?.ToUniversalTime(); }

    /// <summary>
    /// Filter must be created on Certain Date (Local Time)
    /// </summary>
    [JsonIgnore]
    public DateTime? DateCreatedLocal { get => DateCreatedUtc?.ToLocalTime(); set => DateCreatedUtc = value?.ToUniversalTime(); }



    /// <summary>
    /// Runs the validator on each read, so it always reflects current values.
    /// </summary>
    [JsonIgnore]
    public FluentValidation.Results.ValidationResult ValidationResult => Validator.Validate(this);

    /// <summary>
    /// Carries over only the UTC fields and BillingMonth; the local properties read and write those
    /// same fields, so nothing is lost.
    /// </summary>
    public BillingStatementFilter Copy()
    {
        return new BillingStatementFilter()
        {
            BusinessPId = BusinessPId,
            CreatedBeforeDateUtc = CreatedBeforeDateUtc,
            CreatedAfterDateUtc = CreatedAfterDateUtc,
            DateCreatedUtc = DateCreatedUtc,
            BillingMonth = BillingMonth
        };
    }
}

/// <summary>
/// Checks that the created-before date is not earlier than the created-after date, comparing the
/// local-time views of the stored UTC values.
/// </summary>
public class BillingStatementFilterValidator : AbstractValidator<BillingStatementFilter>
{
    public BillingStatementFilterValidator()
    {
        // When either date is null the comparison passes, so a one-sided range is accepted; equal
        // dates also pass, which allows a single-instant range.
        RuleFor(x => x.CreatedBeforeDateLocal)
            .GreaterThanOrEqualTo(x => x.CreatedAfterDateLocal)
            .When(x => x != null)
            .WithMessage("Created Before Date must be later than Created After Date");

        // Mirror of the rule above on the other property, so the error shows against whichever
        // field a form is checking.
        RuleFor(x => x.CreatedAfterDateLocal)
            .LessThanOrEqualTo(x => x.CreatedBeforeDateLocal)
            .When(x => x != null)
            .WithMessage("Created After Date must be later than Created Before Date");
    }

    /// <summary>
    /// Takes object rather than the filter type and casts it, so passing anything other than a
    /// BillingStatementFilter throws InvalidCastException.
    /// </summary>
    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(ValidationContext<BillingStatementFilter>.CreateWithOptions((BillingStatementFilter)model, x => x.IncludeProperties(propertyName)));
        if (result.IsValid)
            return Array.Empty<string>();
        return result.Errors.Select(e => e.ErrorMessage);
    };
}
