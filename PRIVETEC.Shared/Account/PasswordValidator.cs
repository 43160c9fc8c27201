/*
 * Enforces password strength on any IPassword. The password is required, must be 8 to 128
 * characters long, and needs at least one symbol, one uppercase letter, one lowercase letter and
 * one digit. A null password is turned into an empty string, so it fails the required rule.
 */
using FluentValidation;

namespace PRIVETEC.Shared.Account;

public class PasswordValidator : AbstractValidator<IPassword>
{
    #region Public Fields

    public const int PASSWORD_MIN_LENGTH = 8;
    public static readonly string PASSWORD_LENGTH_SUCEEDED = $"Password must contain a minimum of {PASSWORD_MIN_LENGTH} characters";
    public const int PASSWORD_MAX_LENGTH = 128;
    public static readonly string PASSWORD_LENGTH_EXCEEDED = $"Password must contain a maximum of {PASSWORD_MAX_LENGTH} characters";
    public const string PASSWORD_REQUIRED = "Password is required";
    public const string PASSWORD_CAPITAL = "Your password must contain at least one uppercase letter";
    public const string PASSWORD_LOWERCASE = "Your password must contain at least one lowercase letter";
    public const string PASSWORD_NUMBER = "Your password must contain at least one number";
    public const string PASSWORD_SYMBOL = "Your password must contain at least one special character !@#$%^&*().";
    #endregion

    #region Constructors

    public PasswordValidator()
    {
        // The patterns are unanchored, so each needs only one matching character anywhere. Under
        // the default cascade, "abc" reports the length, symbol, uppercase and digit messages
        // together, while its lowercase check passes.
        RuleFor(x => x.Password ?? string.Empty)
                      .NotEmpty().WithMessage(PASSWORD_REQUIRED)
                      .MinimumLength(PASSWORD_MIN_LENGTH).WithMessage(PASSWORD_LENGTH_SUCEEDED)
                      .MaximumLength(PASSWORD_MAX_LENGTH).WithMessage(PASSWORD_LENGTH_EXCEEDED)
                      .Matches("[\\!\\@\\#\\$\\%\\^|&\\*\\(\\)]+").WithMessage(PASSWORD_SYMBOL)
                      .Matches("[A-Z]+").WithMessage(PASSWORD_CAPITAL)
                      .Matches("[a-z]+").WithMessage(PASSWORD_LOWERCASE)
                      .Matches("[0-9]+").WithMessage(PASSWORD_NUMBER);
    }

    #endregion
}
