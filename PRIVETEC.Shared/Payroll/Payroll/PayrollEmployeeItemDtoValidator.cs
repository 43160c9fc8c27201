/*
 * Validates an employee payroll item with FluentValidation and exposes a check for a single
 * property that yields error messages. The constructor registers no rules.
 */
using FluentValidation;

namespace PRIVETEC.Shared.Payroll.Payroll;

public class PayrollEmployeeItemDtoValidator : AbstractValidator<PayrollEmployeeItemDto>
{
    public const int PAYROLL_ID_MAX_LENGTH = 128;

    public const string BUSINESS_REQUIRED = "Business is required";

    public PayrollEmployeeItemDtoValidator()
    {
    }

    /// <summary>
    /// Runs ValidateAsync limited to the named property and returns an empty sequence when valid,
    /// otherwise each error message.
    /// </summary>
    public Func<PayrollEmployeeItemDto, string, Task<IEnumerable<string>>> ValidateValue =>
        async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<PayrollEmployeeItemDto>
                .CreateWithOptions((PayrollEmployeeItemDto)model, x => x.IncludeProperties(propertyName)));

            return result.IsValid ? Array.Empty<string>() : result.Errors.Select(e => e.ErrorMessage);
        };
}
