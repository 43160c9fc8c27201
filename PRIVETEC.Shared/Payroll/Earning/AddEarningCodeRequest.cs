/*
 * Describes a request to add an earning code for a business and turns it into the CheckEarningCode
 * shape, whose own validator enforces company, name and type. Each request creates its validator
 * once, and ValidateValue checks a single named property.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Contracts.Database;
using PRIVETEC.Shared.Payroll.Earnings;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Payroll.Earning;

public static class AddEarningCodeRequestExtensions
{
    /// <summary>
    /// Only Name and Type carry over, with the caller's company id as Company; BusinessPId and
    /// Active stay on the request.
    /// </summary>
    public static CheckEarningCode ToCheckEarningCode(this AddEarningCodeRequest request, string companyId) =>
        new()
        {
            Company = companyId,
            Name = request.Name,
            Type = request.Type
        };
}

public class AddEarningCodeRequest
{
    public string Name { get; set; } = string.Empty;
    public Guid BusinessPId { get; set; }
    /// <summary>
    /// New codes start active unless the caller clears the flag.
    /// </summary>
    public bool Active { get; set; } = true;
    public CheckEarningType? Type { get; set; }

    [JsonIgnore]
    public AddEarningCodeRequestValidator Validator { get; } = new();

    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
}

public class AddEarningCodeRequestValidator : AbstractValidator<AddEarningCodeRequest>
{
    public const int PAYROLL_ID_MAX_LENGTH = 128;
    public const string BUSINESS_REQUIRED = "Business is required";

    public AddEarningCodeRequestValidator()
    {
    }
    
    public Func<AddEarningCodeRequest, string, Task<IEnumerable<string>>> ValidateValue =>
        async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<AddEarningCodeRequest>.CreateWithOptions(
                (AddEarningCodeRequest)model, x => x.IncludeProperties(propertyName)));
            return result.IsValid
                ? Array.Empty<string>()
                : result.Errors.Select(e => e.ErrorMessage);
        };
}
