/*
 * Holds the details a user enters during registration and validates itself with a
 * RegistrationUserValidator that is created once for each instance.
 */
using PRIVETEC.Shared.Account;
using FluentValidation.Results;
using System.Text.Json.Serialization;

namespace PRIVETEC.BusinessPortal.Shared.Registration;

public class RegistrationUser : IPassword, IConfirmPassword
{
	public string FirstName { get; set; }
	public string LastName { get; set; }
	public string Email { get; set; }
	public string Phone { get; set; }

	public string Password { get; set; }
	public string ConfirmPassword { get; set; }

	// Required to proceed to next step
	public bool TermsAccepted { get; set; }

	/// <summary>
	/// ValidationResult runs a full validation every time it is read. JsonIgnore keeps both it and
	/// the validator out of serialized JSON.
	/// </summary>
	[JsonIgnore]
	public ValidationResult ValidationResult => Validator.Validate(this);

	[JsonIgnore]
	public RegistrationUserValidator Validator { get; } = new RegistrationUserValidator();
}
