/*
 * Validates password reset requests by running the shared password and confirm-password validators
 * against the whole object and then requiring Id and Token. ValidateValue runs only the rules that
 * apply to one named property and returns their messages.
 */
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Account;

public class PasswordRecoveryResetRequestValidator : AbstractValidator<PasswordRecoveryResetRequest>
{
    #region Public Fields

    public const string ID_REQUIRED = "Id is required";
    public const string TOKEN_REQUIRED = "Token is required";

    #endregion

    #region Constructors

    public PasswordRecoveryResetRequestValidator()
    {
        // RuleFor(x => x) hands the request itself to the child validators, which works because it
        // implements both IPassword and IConfirmPassword.
        RuleFor(x => x)
            .SetValidator(new PasswordValidator());
        RuleFor(x => x)
            .SetValidator(new ConfirmPasswordValidator());
        RuleFor(x => x.Id)
                      .NotEmpty()
                      .WithMessage(ID_REQUIRED);

        RuleFor(x => x.Token)
                      .NotEmpty()
                      .WithMessage(TOKEN_REQUIRED);
    }

    #endregion

    #region Public Properties

    public Func<object, string, Task<IEnumerable<string>>> ValidateValue =>
        async (model, propertyName) =>
        {
            // The cast throws InvalidCastException for any other model type, and the call passes
            // no cancellation.
            var result = await ValidateAsync(ValidationContext<PasswordRecoveryResetRequest>.CreateWithOptions((PasswordRecoveryResetRequest)model, x => x.IncludeProperties(propertyName)), CancellationToken.None);
            if (result.IsValid)
            {
                return Array.Empty<string>();
            }

            return result.Errors.Select(e => e.ErrorMessage);
        };

    #endregion
}
