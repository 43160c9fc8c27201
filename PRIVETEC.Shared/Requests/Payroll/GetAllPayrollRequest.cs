/*
 * Query for a company's payrolls by Managed flag, type and payday window, with a FluentValidation
 * validator that rejects a window whose start falls after its end.
 */
using FluentValidation;
using FluentValidation.Results;
using System.Text.Json.Serialization;
using static PRIVETEC.Shared.Requests.Payroll.GetAllPayrollRequestValidator;
using PRIVETEC.Shared.Enums.Check;

namespace PRIVETEC.Shared.Requests.Payroll;

public class GetAllPayrollRequest
{
    public string CompanyId { get; set; }
    public bool? Managed { get; set; }
    public CheckPayrollType? Type { get; set; }
    public DateTime? PaydayAfter { get; set; }
    public DateTime? PaydayBefore { get; set; }
    public bool ShowAmendmentPayrolls { get; set; }

    /// <summary>
    /// Runs the validator anew on every read and is left out of JSON.
    /// </summary>
    [JsonIgnore] public ValidationResult ValidationResult => Validator.Validate(this);

    /// <summary>
    /// Copies the six query fields into a new request, which builds its own validator.
    /// </summary>
    public GetAllPayrollRequest Copy()
    {
        return new GetAllPayrollRequest
        {
            CompanyId = CompanyId,
            Managed = Managed,
            Type = Type,
            PaydayAfter = PaydayAfter,
            PaydayBefore = PaydayBefore,
            ShowAmendmentPayrolls = ShowAmendmentPayrolls
        };
    }

    [JsonIgnore] public GetAllPayrollRequestValidator Validator { get; } = new();
}

public class GetAllPayrollRequestValidator : AbstractValidator<GetAllPayrollRequest>
{
    public const string COMPANY_ID_REQUIRED = "Company is required";

    public const string PAYDAY_AFTER_BEFORE_PAYDAY_BEFORE =
        "Payday after date cannot be after payday before date";

    public GetAllPayrollRequestValidator()
    {
        // The null checks are needed because a lifted <= with either date null yields false; e.g.
        // after 10 March with before 1 March fails, while either date null passes.
        RuleFor(x => x)
            .Must(x => x.PaydayAfter <= x.PaydayBefore || x.PaydayAfter == null || x.PaydayBefore == null)
            .WithMessage(PAYDAY_AFTER_BEFORE_PAYDAY_BEFORE);
    }

    /// <summary>
    /// Validates only the named property and returns an empty list when valid, else the error
    /// messages; a model that is not a GetAllPayrollRequest throws on the cast.
    /// </summary>
    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(ValidationContext<GetAllPayrollRequest>.CreateWithOptions(
            (GetAllPayrollRequest)model, x => x.IncludeProperties(propertyName)));
        return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
    };
}
