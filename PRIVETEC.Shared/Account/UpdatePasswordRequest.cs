/*
 * Carries an old, new and confirming password and validates them with FluentValidation. The
 * request builds its own validator, and each read of ValidationResult runs every rule again, so
 * the result follows the current property values. IPassword and IConfirmPassword both declare
 * Password, and the one property satisfies both. ValidateValue lets a caller check one named
 * property at a time.
 */
using PRIVETEC.Shared.Contracts.Validation;
using FluentValidation;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Account
{
    public interface IPassword
    {
        string Password { get; set; }
    }
    public interface IConfirmPassword
    {
        string Password { get; set; }
        string ConfirmPassword { get; set; }
    }
    public class UpdatePasswordRequest : IPassword, IConfirmPassword
    {
        [JsonIgnore]
        public FluentValidation.Results.ValidationResult ValidationResult => Validator.Validate(this);

        public string OldPassword { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public string ConfirmPassword { get; set; } = string.Empty;

        [JsonIgnore]
        public UpdatePasswordRequestValidator Validator { get; } = new UpdatePasswordRequestValidator();
    }

    public class UpdatePasswordRequestValidator : AbstractValidator<UpdatePasswordRequest>
    {
        public const string OLD_PASSWORD_REQUIRED = "Old Password is required";

        public UpdatePasswordRequestValidator()
        {
            // The two shared validators each receive the whole request, which is why these rules
            // target x => x rather than a single property.
            RuleFor(x => x).SetValidator(new PasswordValidator());
            RuleFor(x => x).SetValidator(new ConfirmPasswordValidator());

            RuleFor(x => x.OldPassword)
                .NotEmpty().WithMessage(OLD_PASSWORD_REQUIRED);
        }

        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            // The cast throws InvalidCastException for any model that is not an
            // UpdatePasswordRequest; IncludeProperties limits the run to rules for the given
            // property name.
            var result = await ValidateAsync(ValidationContext<UpdatePasswordRequest>.CreateWithOptions((UpdatePasswordRequest)model, x => x.IncludeProperties(propertyName)));
            return result.IsValid ? Array.Empty<string>() : result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
