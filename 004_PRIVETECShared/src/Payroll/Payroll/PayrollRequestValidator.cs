using FluentValidation;
using PRIVETEC.Shared.Enums.Check;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Payroll.Payroll;

public class PayrollRequestValidator : AbstractValidator<IPayrollRequest>
{
    public const int PAYROLL_ID_MAX_LENGTH = 128;
    public const string BUSINESS_REQUIRED = "Business is required";
    
    public PayrollRequestValidator()
    {
    }

    /// <summary>
    /// Checks only the named property, so a form can validate one field at a time; returns an empty
    /// list when that property passes.
    /// </summary>
    public Func<IPayrollRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(ValidationContext<IPayrollRequest>.CreateWithOptions(
            (IPayrollRequest)model,
            x => x.IncludeProperties(propertyName)));

        if (!result.IsValid)
            return result.Errors.Select(e => e.ErrorMessage);

        // Empty collection rather than null, so callers can enumerate the result without a null
        // check.
        return [];
    };
}
