/*
 * Enforces order rules on a transaction filter's date and amount bounds.
 */
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Batch;

public class TransactionsRequestValidator : AbstractValidator<TransactionsRequest>
{
    /// <summary>
    /// This validates only the named property asynchronously and returns its error messages, or an
    /// empty sequence when there are none.
    /// </summary>
    public Func<TransactionsRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(
            ValidationContext<TransactionsRequest>.CreateWithOptions(
                model,
                x => x.IncludeProperties(propertyName)
            ));

        return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
    };

    private const string TRANSACTION_DATE_ERROR = "Transactions After Date cannot be after Transactions Before Date";
    private const string AMOUNT_ERROR = "Minimum Amount cannot exceed Maximum Amount";

    public TransactionsRequestValidator()
    {
        // Each check passes if either bound is missing. Otherwise After must not be later than
        // Before and Maximum must be at least Minimum; Min 50 with Max 20 gives AMOUNT_ERROR.
        RuleFor(x => x)
            .Must(x => x.TransactionDateAfter is null || x.TransactionDateBefore is null || x.TransactionDateAfter <= x.TransactionDateBefore)
            .WithMessage(TRANSACTION_DATE_ERROR)
            .Must(x => x.MinimumAmount is null || x.MaximumAmount is null || x.MaximumAmount >= x.MinimumAmount)
            .WithMessage(AMOUNT_ERROR);
    }
}
