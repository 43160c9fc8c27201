/*
 * Carries an optional employee code for regeneration and limits it to at most ten characters that
 * parse as an int. ValidateValue checks one named property for form validation.
 */
using System.Text.Json.Serialization;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Payroll.Employees;

public class RegenerateEmployeeCodeRequest : IHasValidator<RegenerateEmployeeCodeRequestValidator>, IValidatable
{
    public string Code { get; set; }
    
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    
    [JsonIgnore]
    public RegenerateEmployeeCodeRequestValidator Validator { get; } = new();
}

public class RegenerateEmployeeCodeRequestValidator : AbstractValidator<RegenerateEmployeeCodeRequest>
{
    public RegenerateEmployeeCodeRequestValidator()
    {
        RuleFor(x => x.Code)
            .MaximumLength(10).WithMessage("Employee Code cannot exceed 10 characters")
            .Must(code =>
            {
                // Null or blank input passes; otherwise int.TryParse decides. For example, 0042
                // passes and 12a fails, while 3000000000 fits the length limit but overflows int
                // and fails with this message.
                return string.IsNullOrWhiteSpace(code) || int.TryParse(code, out var _);
            }).WithMessage("Employee Code must only contain numbers");
    }
    
    public Func<RegenerateEmployeeCodeRequest, string, Task<IEnumerable<string>>> ValidateValue =>
        async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<RegenerateEmployeeCodeRequest>.CreateWithOptions(
                (RegenerateEmployeeCodeRequest)model, x => x.IncludeProperties(propertyName)));
            return result.IsValid
                ? Array.Empty<string>()
                : result.Errors.Select(e => e.ErrorMessage);
        };
}
