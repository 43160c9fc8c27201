/*
 * Checks that ConfirmPassword is non-empty and equals Password on any IConfirmPassword. Request
 * validators reuse it by attaching it through SetValidator.
 */
using FluentValidation;

namespace PRIVETEC.Shared.Account;

public class ConfirmPasswordValidator : AbstractValidator<IConfirmPassword>
{
    #region Public Fields

    public const string CONFIRM_PASSWORD_REQUIRED = "Confirm Password is required";
    public const string CONFIRM_PASSWORD_MATCH = "Confirm Password does not match Password";

    #endregion

    #region Constructors

    public ConfirmPasswordValidator()
    {
        RuleFor(x => x.ConfirmPassword)
            .NotEmpty().WithMessage(CONFIRM_PASSWORD_REQUIRED)
            .Must((x, confirmPassword) => confirmPassword == x.Password)
            .WithMessage(CONFIRM_PASSWORD_MATCH);
    }

    #endregion
}
