/*
 * Validates change-email link requests with FluentValidation. The password is required, and the
 * email is required, at most 256 characters and in email format. ValidateValue offers a check of
 * one property at a time and returns only the error messages, which suits form fields that
 * validate as the user edits them.
 */
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Account;

public class ChangeEmailLinkRequestValidator : AbstractValidator<ChangeEmailLinkRequest>
{
    #region Public Fields

    public const int EMAIL_MAX_LENGTH = 256;
    public const string EMAIL_REQUIRED = "Email is required";
    public const string PASSWORD_REQUIRED = "Password is required";
    /// <summary>
    /// Built by interpolating an int, so it has to be static readonly rather than const.
    /// </summary>
    public static readonly string EMAIL_MAXIMUM_LENGTH_EXCEEDED = $"Email cannot be more than {EMAIL_MAX_LENGTH} characters";
    public const string EMAIL_INVALID = "Email must be a valid email address";

    #endregion

    #region Constructors

    public ChangeEmailLinkRequestValidator()
    {
        RuleFor(x => x.Password)
                      .NotEmpty()
                      .WithMessage(PASSWORD_REQUIRED);

        // Under the default cascade, later rules still run after one fails, so a single value can
        // produce several messages; an empty string, for example, can fail both the required rule
        // and the format rule.
        RuleFor(x => x.Email)
                      .NotEmpty()
                      .WithMessage(EMAIL_REQUIRED)
                      .MaximumLength(EMAIL_MAX_LENGTH)
                      .WithMessage(EMAIL_MAXIMUM_LENGTH_EXCEEDED)
                      .EmailAddress()
                      .WithMessage(EMAIL_INVALID);
    }

    #endregion

    #region Public Properties

    public Func<object, string, Task<IEnumerable<string>>> ValidateValue =>
        async (model, propertyName) =>
        {
            // IncludeProperties limits the run to the named property, so errors on other fields
            // stay hidden. The cast throws if the model is not a ChangeEmailLinkRequest.
            var result = await ValidateAsync(ValidationContext<ChangeEmailLinkRequest>.CreateWithOptions((ChangeEmailLinkRequest)model, x => x.IncludeProperties(propertyName)), CancellationToken.None);
            if (result.IsValid)
            {
                return Array.Empty<string>();
            }

            return result.Errors.Select(e => e.ErrorMessage);
        };

    #endregion
}
