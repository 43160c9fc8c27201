/*
 * Validator for a payroll DTO with no rules defined in its constructor, plus a delegate that
 * validates one named property and returns its error messages.
 */
using FluentValidation;
using FluentValidation.Results;
using NodaTime;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.Payroll.Payroll;

public class PayrollDtoValidator: AbstractValidator<PayrollDto>
{
    public const int PAYROLL_ID_MAX_LENGTH = 128;

    public const string BUSINESS_REQUIRED = "Business is required";

    public PayrollDtoValidator()
    {

    }

    public Func<PayrollDto, string, Task<IEnumerable<string>>> ValidateValue =>
        async (PayrollDto model, string propertyName) =>
        {
            // IncludeProperties limits the run to rules for the named property; an empty array
            // comes back when it passes.
            var result = await ValidateAsync(ValidationContext<PayrollDto>.CreateWithOptions(model, x => x.IncludeProperties(propertyName)));

            return result.IsValid ? Array.Empty<string>() : result.Errors.Select(e => e.ErrorMessage);
        };
}
