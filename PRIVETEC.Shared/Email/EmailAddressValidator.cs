/*
 * Validates the Email of any IEmailAddress with three rules: it is required, it must pass the
 * ASP.NET Core compatible format check, and it may have at most 256 characters, each rule with its
 * own message.
 */
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Email;

public class EmailAddressValidator : AbstractValidator<IEmailAddress>
{
    private const int EMAIL_MAX_LENGTH = 256;
    
    public EmailAddressValidator()
    {
        RuleFor(x => x.Email)
            .NotEmpty()
            .WithMessage("Email is required")
            .EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible)
            .WithMessage("Invalid Email")
            .MaximumLength(EMAIL_MAX_LENGTH)
            .WithMessage($"Email cannot exceed {EMAIL_MAX_LENGTH} characters");
    }

    /// <summary>
    /// Returns a delegate for field-level validation. It runs only the rules for the named property
    /// and returns their messages, or an empty array when the value is valid.
    /// </summary>
    public Func<IEmailAddress, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(ValidationContext<IEmailAddress>.CreateWithOptions((IEmailAddress)model, x => x.IncludeProperties(propertyName)));
        return result.IsValid ? Array.Empty<string>() : result.Errors.Select(e => e.ErrorMessage);
    };
}
