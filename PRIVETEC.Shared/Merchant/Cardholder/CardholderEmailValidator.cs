/*
 * Validates a cardholder email for presence and length, and offers per-property validation for
 * forms.
 */
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Cardholder;

public class CardholderEmailValidator : AbstractValidator<ICardholderEmail>
{
    /// <summary>
    /// Reads the compile-time constant below, so declaration order does not matter; the message
    /// says 100 characters.
    /// </summary>
    private static readonly string EmailMaxLengthExceeded = $"Email cannot be longer than {EMAIL_MAX_LENGTH} characters";

    private const int EMAIL_MAX_LENGTH = 100;

    private const string EMAIL_REQUIRED = "Email is required";

    public CardholderEmailValidator()
    {
        // NotNull lets an empty string through, and only presence and length are checked. A
        // 101-character email fails.
        RuleFor(x => x.Email)
            .NotNull().WithMessage(EMAIL_REQUIRED)
            .MaximumLength(EMAIL_MAX_LENGTH).WithMessage(EmailMaxLengthExceeded);
    }

    public Func<ICardholderEmail, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(
            ValidationContext<ICardholderEmail>.CreateWithOptions(
                model,
                x => x.IncludeProperties(propertyName)
            ));

        return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
    };
}
