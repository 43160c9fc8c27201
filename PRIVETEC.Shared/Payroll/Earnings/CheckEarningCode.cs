/*
 * Models an earning code tied to a company id, with a validator that requires company, name and
 * type. ValidationResult reruns the rules on each read, and ValidateValue checks one named
 * property for form-style validation.
 */
using System.Text.Json.Serialization;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Payroll.Earnings;

public class CheckEarningCode
{
    public CheckEarningCode()
    {
    }
    
    /// <summary>
    /// Sets only Company, so Name and Type must still be filled in before validation passes.
    /// </summary>
    public CheckEarningCode(string companyId)
    {
        Company = companyId;
    }
    
    public string? Id { get; set; }
    public string Company { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// Null fails the NotNull rule. The CheckEarningCode overloads in CheckEarningCodeExtensions
    /// read Type.Value, which throws InvalidOperationException while it is null.
    /// </summary>
    public CheckEarningType? Type { get; set; }
    
    [JsonIgnore]
    public CheckEarningCodeValidator Validator { get; } = new();
    
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
}

public class CheckEarningCodeValidator : AbstractValidator<CheckEarningCode>
{
    public const string COMPANY_REQUIRED = "Company is required";
    public const string NAME_REQUIRED = "Earning Code Name is required";
    public const string TYPE_REQUIRED = "Earning Type is required";
    
    public CheckEarningCodeValidator()
    {
        RuleFor(x => x.Company).NotEmpty()
            .WithMessage(COMPANY_REQUIRED);
        RuleFor(x => x.Name).NotEmpty()
            .WithMessage(NAME_REQUIRED);
        RuleFor(x => x.Type).NotNull()
            .WithMessage(TYPE_REQUIRED);
    }
    
    /// <summary>
    /// Takes object and casts it, so any model that is not a CheckEarningCode throws
    /// InvalidCastException before validation runs.
    /// </summary>
    public Func<object, string, Task<IEnumerable<string>>> ValidateValue =>
        async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<CheckEarningCode>.CreateWithOptions(
                (CheckEarningCode)model, x => x.IncludeProperties(propertyName)));
            return result.IsValid
                ? Array.Empty<string>()
                : result.Errors.Select(e => e.ErrorMessage);
        };
}
