/*
 * FluentValidation rules for a log search request: RequestedAfter must not be later than
 * RequestedBefore, and MinElapsedMilliseconds must not exceed MaxElapsedMilliseconds. Each rule
 * applies only when both of its bounds are set. ValidateValue runs the validator for one named
 * property and returns only the error messages.
 */
using FluentValidation;

namespace PRIVETEC.Shared.Infrastructure.Logs.HttpRequest;

public class HttpRequestLogRequestValidator : AbstractValidator<HttpRequestLogRequest>
{
    private const string TRANSACTION_DATE_ERROR = "Logged After Date cannot be after Logged Before Date";
    private const string AMOUNT_ERROR = "Minimum Elapsed Time (ms) cannot exceed Maximum Elapsed Time (ms)";

    public HttpRequestLogRequestValidator()
    {
        // Both rules target the whole object because each one compares two properties, and a
        // request with only one bound set passes.
        RuleFor(x => x)
            .Must(x =>
            {
                if (x.RequestedAfter != null && x.RequestedBefore != null)
                {
                    if (x.RequestedAfter == null || x.RequestedBefore == null) return false;
                    else return x.RequestedAfter <= x.RequestedBefore;
                }
                else return true;
            }).WithMessage(TRANSACTION_DATE_ERROR)
            .Must(x =>
            {
                // Equal values pass, while Min 500 with Max 200 fails with AMOUNT_ERROR.
                if (x.MinElapsedMilliseconds != null && x.MaxElapsedMilliseconds != null)
                {
                    if (x.MaxElapsedMilliseconds == null || x.MinElapsedMilliseconds == null) return false;
                    else return x.MaxElapsedMilliseconds >= x.MinElapsedMilliseconds;
                }
                else return true;
            }).WithMessage(AMOUNT_ERROR);
    }

    public Func<HttpRequestLogRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        // IncludeProperties limits the run to the rules selected for propertyName. A valid result
        // gives an empty array, and otherwise the messages of the failures are returned.
        var result = await ValidateAsync(ValidationContext<HttpRequestLogRequest>.CreateWithOptions(model, x => x.IncludeProperties(propertyName)));
        if (result.IsValid)
            return Array.Empty<string>();
        return result.Errors.Select(e => e.ErrorMessage);
    };
}
