/*
 * FluentValidation rules for a RegistrationUser. The whole object goes through the password and
 * confirm-password validators. Email, phone and both names then get required and maximum-length
 * rules, the email also gets a format check, and the terms flag must be true. ValidateValue runs
 * only the rules for one named property and returns their error messages.
 */
using PRIVETEC.Shared.Account;
using FluentValidation;
using FluentValidation.Validators;

namespace PRIVETEC.BusinessPortal.Shared.Registration;

public class RegistrationUserValidator : AbstractValidator<RegistrationUser>
{
	/// <summary>
	/// The limits are public and also appear in the error text, e.g. EMAIL_LENGTH_EXCEEDED reads
	/// "Email cannot have more than 256 characters".
	/// </summary>
	public const int FIRST_NAME_MAX_LENGTH = 128;
	public const int LAST_NAME_MAX_LENGTH = 128;
	public const int EMAIL_MAX_LENGTH = 256;
	public const int PHONE_MAX_LENGTH = 50;

	public const string EMAIL_REQUIRED = "Email is required";
	public const string PHONE_REQUIRED = "Phone is required";
	public const string FIRST_NAME_REQUIRED = "First name is required";
	public const string LAST_NAME_REQUIRED = "Last name is required";

	/// <summary>
	/// These are static readonly rather than const because they interpolate int constants, and a
	/// constant interpolated string may only contain const strings.
	/// </summary>
	public static readonly string EMAIL_LENGTH_EXCEEDED = $"Email cannot have more than {EMAIL_MAX_LENGTH} characters";
	public static readonly string PHONE_LENGTH_EXCEEDED = $"Phone cannot have more than {PHONE_MAX_LENGTH} characters";
	public static readonly string FIRST_NAME_LENGTH_EXCEEDED = $"Legal Name cannot have more than {FIRST_NAME_MAX_LENGTH} characters";
	public static readonly string LAST_NAME_LENGTH_EXCEEDED = $"DBA Name cannot have more than {LAST_NAME_MAX_LENGTH} characters";
	public const string EMAIL_INVALID = "Email is not a valid email address";
	public const string TERMS_NOT_ACCEPTED = "You must agree to the Terms & Conditions before continuing";

	public RegistrationUserValidator()
	{
		// RuleFor(x => x) applies both validators to the entire object, which implements IPassword
		// and IConfirmPassword.
		RuleFor(x => x)
			.SetValidator(new PasswordValidator())
			.SetValidator(new ConfirmPasswordValidator());

		RuleFor(x => x.Email)
			.NotEmpty().WithMessage(EMAIL_REQUIRED)
			.EmailAddress(EmailValidationMode.AspNetCoreCompatible).WithMessage(EMAIL_INVALID)
			.MaximumLength(EMAIL_MAX_LENGTH).WithMessage(EMAIL_LENGTH_EXCEEDED);

		RuleFor(x => x.Phone)
			.NotEmpty().WithMessage(PHONE_REQUIRED)
			.MaximumLength(PHONE_MAX_LENGTH).WithMessage(PHONE_LENGTH_EXCEEDED);

		RuleFor(x => x.FirstName)
			.NotEmpty().WithMessage(FIRST_NAME_REQUIRED)
			.MaximumLength(FIRST_NAME_MAX_LENGTH).WithMessage(FIRST_NAME_LENGTH_EXCEEDED);

		RuleFor(x => x.LastName)
			.NotEmpty().WithMessage(LAST_NAME_REQUIRED)
			.MaximumLength(LAST_NAME_MAX_LENGTH).WithMessage(LAST_NAME_LENGTH_EXCEEDED);

		// The default false fails this rule, so a user who never ticks the box gets
		// TERMS_NOT_ACCEPTED.
		RuleFor(x => x.TermsAccepted)
			.Must(x => x == true).WithMessage(TERMS_NOT_ACCEPTED);
	}

	/// <summary>
	/// Each read of this property builds a new delegate. The model is cast straight to
	/// RegistrationUser, so any other object throws InvalidCastException.
	/// </summary>
	public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
	{
		// IncludeProperties limits the run to rules for propertyName. For example, "Email" checks
		// only the Email chain.
		var result = await ValidateAsync(ValidationContext<RegistrationUser>.CreateWithOptions((RegistrationUser)model, x => x.IncludeProperties(propertyName)));
		// A valid result maps to an empty array rather than null, so callers can enumerate the
		// result without a null check.
		if (result.IsValid)
			return Array.Empty<string>();
		return result.Errors.Select(e => e.ErrorMessage);
	};
}
