/*
 * Validates a cardholder's first and last names, requiring each and capping each at 50 characters.
 * It also gives per-property validation for interactive forms.
 */
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Cardholder;

public class CardholderNameValidator : AbstractValidator<ICardholderName>
{
    /// <summary>
    /// These messages interpolate the constants below; consts are fixed at compile time, so this
    /// works even though they are declared later.
    /// </summary>
    private static readonly string FirstNameMaxLengthExceeded = $"First Name cannot be longer than {FIRST_NAME_MAX_LENGTH} characters";
    private static readonly string LastNameMaxLengthExceeded = $"Last Name cannot be longer than {LAST_NAME_MAX_LENGTH} characters";

    private const int FIRST_NAME_MAX_LENGTH = 50;
    private const int LAST_NAME_MAX_LENGTH = 50;

    private const string FIRST_NAME_REQUIRED = "First Name is required";
    private const string LAST_NAME_REQUIRED = "Last Name is required";

    public CardholderNameValidator()
    {
        // NotNull accepts an empty string. A 51-character first name fails with the length
        // message, and null fails only with the required message.
        RuleFor(x => x.FirstName)
            .NotNull().WithMessage(FIRST_NAME_REQUIRED)
            .MaximumLength(FIRST_NAME_MAX_LENGTH).WithMessage(FirstNameMaxLengthExceeded);

        RuleFor(x => x.LastName)
            .NotNull().WithMessage(LAST_NAME_REQUIRED)
            .MaximumLength(LAST_NAME_MAX_LENGTH).WithMessage(LastNameMaxLengthExceeded);
    }

    /// <summary>
    /// This validates only the named property, such as FirstName, and returns its messages, or an
    /// empty sequence when valid.
    /// </summary>
    public Func<ICardholderName, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(
            ValidationContext<ICardholderName>.CreateWithOptions(
                model,
                x => x.IncludeProperties(propertyName)
            ));

        return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
    };
}
