/*
 * Checks a batch filter's cross-field rules and gives per-property validation for form use.
 */
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Batch;

public class BatchesRequestValidator : AbstractValidator<BatchesRequest>
{
    /// <summary>
    /// Runs async validation limited to the named property and returns its error messages, or an
    /// empty sequence when valid.
    /// </summary>
    public Func<BatchesRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(
            ValidationContext<BatchesRequest>.CreateWithOptions(
                model,
                x => x.IncludeProperties(propertyName)
            ));

        return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
    };

    private const string TRANSACTION_DATE_ERROR = "Batches After Date cannot be after Batches Before Date";
    private const string AMOUNT_ERROR = "Minimum Amount cannot exceed Maximum Amount";

    public BatchesRequestValidator()
    {
        // Both rules test the whole object, and a rule passes when either bound is null. Equal
        // bounds pass: Min 20, Max 20 is valid; Min 50, Max 20 fails.
        RuleFor(x => x)
            .Must(x => x.BatchDateAfter is null || x.BatchDateBefore is null || x.BatchDateAfter <= x.BatchDateBefore)
            .WithMessage(TRANSACTION_DATE_ERROR)
            .Must(x => x.MinimumAmount is null || x.MaximumAmount is null || x.MaximumAmount >= x.MinimumAmount)
            .WithMessage(AMOUNT_ERROR);
    }
}
