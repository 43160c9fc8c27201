/*
 * Checks a password string against FluentValidation rules for length and character classes, and
 * exposes Validation, a delegate that returns the error messages for Blazor inputs.
 */
#nullable disable
using FluentValidation;

namespace PRIVETEC.BusinessPortal.Client.Validation;

/// <summary>
/// Validates the input is formatted like a secure password
/// </summary>
public class PasswordValidator : AbstractValidator<string>
{
    public PasswordValidator()
    {
        const int MIN_LENGTH = 8;
        const int MAX_LENGTH = 128;

        // FluentValidation keeps evaluating after a failed rule by default, so an input like "abc"
        // reports the length, uppercase, digit and symbol messages together; allowed lengths run
        // from 8 to 128 inclusive.
        RuleFor(x => x)
            .NotEmpty()
            .WithMessage("A password is required.")
            .MinimumLength(MIN_LENGTH)
            .WithMessage($"Passwords must contain at least {MIN_LENGTH} characters.")
            .MaximumLength(MAX_LENGTH)
            .WithMessage($"Passwords cannot be longer than {MAX_LENGTH} characters.")
            .Matches(@"[A-Z]+")
            .WithMessage("Your password must contain at least one uppercase letter.")
            .Matches(@"[a-z]+")
            .WithMessage("Your password must contain at least one lowercase letter.")
            .Matches(@"[0-9]+")
            .WithMessage("Your password must contain at least one number.")
            .Matches(@"[\!\@\#\$\%\^|&\*\(\)]+")
            .WithMessage("Your password must contain at least one (!@#$%^&*()).");
    }

    #region Fluent Validation blazor Wiring
    private IEnumerable<string> ValidateValue(string arg)
    {
        var result = Validate(arg);
        // A valid value yields an empty sequence, which a caller reads as no errors.
        if (result.IsValid) return new string[0];
        return result.Errors.Select(e => e.ErrorMessage);
    }

    public Func<string, IEnumerable<string>> Validation => ValidateValue;
    #endregion
}
