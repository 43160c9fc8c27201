/*
 * Gathers the user, the business and a referral code into one registration request so they can be
 * validated together. RegistrationRequestValidator applies the user and business validators to the
 * nested objects, and its ValidateValue runs those rules for a single named property.
 */
using FluentValidation;
using FluentValidation.Results;
using System.Text.Json.Serialization;

namespace PRIVETEC.BusinessPortal.Shared.Registration;

public class RegistrationRequest
{
    bool _useUserEmail = false;
    bool _useUserPhone = false;

    public RegistrationUser User { get; set; } = new RegistrationUser();
    public RegistrationBusiness Business { get; set; } = new RegistrationBusiness();
    public string ReferralCode { get; set; }
    public bool UseUserEmail
    {
        get => _useUserEmail;
        set
        {
            _useUserEmail = value;
            // The copy happens once, when the flag is set. Later changes to User.Email are not
            // followed, and setting the flag to false leaves the copied value in Business.Email
            // rather than restoring an earlier one.
            Business.Email = value ? User.Email : Business.Email;
        }
    }
    public bool UseUserPhone
    {
        get => _useUserPhone;
        set
        {
            _useUserPhone = value;
            // The phone flag makes the same one-time copy.
            Business.Phone = value ? User.Phone : Business.Phone;
        }
    }

    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);

    [JsonIgnore]
    public RegistrationRequestValidator Validator { get; } = new RegistrationRequestValidator();
}

public class RegistrationRequestValidator : AbstractValidator<RegistrationRequest>
{
    public RegistrationRequestValidator()
    {
        RuleFor(x => x.User).SetValidator(new RegistrationUserValidator());
        RuleFor(x => x.Business).SetValidator(new RegistrationBusinessValidator());
    }

    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(ValidationContext<RegistrationRequest>.CreateWithOptions((RegistrationRequest)model, x => x.IncludeProperties(propertyName)));
        if (result.IsValid)
            return Array.Empty<string>();
        return result.Errors.Select(e => e.ErrorMessage);
    };
}
