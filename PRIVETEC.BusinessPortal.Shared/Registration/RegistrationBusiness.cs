/*
 * Holds the business section of a registration form and checks it with FluentValidation. Each
 * RegistrationBusiness owns its own validator, and every read of ValidationResult runs all rules
 * against the current values. The validator's ValidateValue delegate runs the same rules for one
 * named property and returns only the messages, which suits per-field checks while the user types.
 */
using PRIVETEC.Shared.Addresses;
using FluentValidation;
using FluentValidation.Results;
using System;
using System.Linq;
using System.Text.Json.Serialization;

namespace PRIVETEC.BusinessPortal.Shared.Registration;

public class RegistrationBusiness
{
    public string LegalName { get; set; }
    public string DbaName { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
    public Address Address { get; set; } = new Address();

    /// <summary>
    /// JsonIgnore keeps the computed result and the validator out of the JSON body when
    /// System.Text.Json serializes the object.
    /// </summary>
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);

    [JsonIgnore]
    public RegistrationBusinessValidator Validator { get; } = new RegistrationBusinessValidator();
}

public class RegistrationBusinessValidator : AbstractValidator<RegistrationBusiness>
{
    public const int LEGAL_NAME_MAX_LENGTH = 128;
    public const int DBA_NAME_MAX_LENGTH = 128;
    public const int EMAIL_MAX_LENGTH = 256;
    public const int PHONE_MAX_LENGTH = 50;

    public const string EMAIL_REQUIRED = "Business email is required";
    public const string PHONE_REQUIRED = "Business phone is required";
    public const string LEGAL_NAME_REQUIRED = "Business legal Name is required";

    public const string EMAIL_INVALID = "Email is not a valid email address";

    /// <summary>
    /// These are static readonly rather than const because interpolating an int constant does not
    /// give a compile-time constant string. For example, EMAIL_LENGTH_EXCEEDED reads "Email cannot
    /// have more than 256 characters".
    /// </summary>
    public static readonly string EMAIL_LENGTH_EXCEEDED = $"Email cannot have more than {EMAIL_MAX_LENGTH} characters";
    public static readonly string PHONE_LENGTH_EXCEEDED = $"Phone cannot have more than {PHONE_MAX_LENGTH} characters";
    public static readonly string LEGAL_NAME_LENGTH_EXCEEDED = $"Legal Name cannot have more than {LEGAL_NAME_MAX_LENGTH} characters";
    public static readonly string DBA_NAME_LENGTH_EXCEEDED = $"DBA Name cannot have more than {DBA_NAME_MAX_LENGTH} characters";

    public RegistrationBusinessValidator()
    {
        RuleFor(x => x.Address).SetValidator(new AddressValidator());

        // AspNetCoreCompatible mode only checks for a single '@' with text on both sides, so "a@b"
        // passes while "@b" and "a@" fail.
        RuleFor(x => x.Email)
            .NotEmpty().WithMessage(EMAIL_REQUIRED)
            .EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible)
            .WithMessage(EMAIL_INVALID)
            .MaximumLength(EMAIL_MAX_LENGTH).WithMessage(EMAIL_LENGTH_EXCEEDED);

        RuleFor(x => x.Phone)
            .NotEmpty().WithMessage(PHONE_REQUIRED)
            .MaximumLength(PHONE_MAX_LENGTH).WithMessage(PHONE_LENGTH_EXCEEDED);

        RuleFor(x => x.LegalName)
            .NotEmpty().WithMessage(LEGAL_NAME_REQUIRED)
            .MaximumLength(LEGAL_NAME_MAX_LENGTH).WithMessage(LEGAL_NAME_LENGTH_EXCEEDED);

        // DbaName has no required rule, so a null or empty value passes and only a length above
        // 128 fails.
        RuleFor(x => x.DbaName)
            .MaximumLength(DBA_NAME_MAX_LENGTH).WithMessage(DBA_NAME_LENGTH_EXCEEDED);
    }

    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        // The cast throws InvalidCastException for any other model type. IncludeProperties limits
        // the run to the named property, so "Phone" returns only phone messages even when Email is
        // empty.
        var result = await ValidateAsync(ValidationContext<RegistrationBusiness>.CreateWithOptions((RegistrationBusiness)model, x => x.IncludeProperties(propertyName)));
        if (result.IsValid)
            return Array.Empty<string>();
        return result.Errors.Select(e => e.ErrorMessage);
    };
}
