/*
 * FluentValidation validator shared by both pay schedule request types, with a delegate for
 * checking one field at a time from a form.
 */
using FluentValidation;

namespace PRIVETEC.Shared.Payroll.PaySchedule;

public class PayScheduleRequestValidator : AbstractValidator<IPayScheduleRequest> {
    public const int PAYROLL_ID_MAX_LENGTH = 128;
    public const string BUSINESS_REQUIRED = "Business is required";

    public PayScheduleRequestValidator() { }
    /// <summary>
    /// Takes a model and a property name, and returns that property's error messages, or an empty
    /// sequence when it passes. Each read of this property creates a new delegate.
    /// </summary>
    public Func<IPayScheduleRequest, string, Task<IEnumerable<string>>> ValidateValue => async (
        model,
        propertyName)
        => {
        // IncludeProperties limits the run to rules on the named property, so errors on other
        // fields are left out.
        var result = await ValidateAsync(ValidationContext<IPayScheduleRequest>.CreateWithOptions(model, x => x.IncludeProperties(propertyName)));
        if (result.IsValid) {
            return [];
        }

        return result.Errors.Select(e => e.ErrorMessage);
    };
}
