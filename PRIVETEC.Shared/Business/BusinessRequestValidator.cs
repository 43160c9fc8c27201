/*
 * Defines the rules every business request must pass: a required legal name, length limits on both
 * names, and a required, well-formed primary email, phone and address. The rules read through the
 * interface, so every implementation is checked the same way. ValidateValue runs only the rules
 * for one named property.
 */
using FluentValidation;
using System.Text.RegularExpressions;

namespace PRIVETEC.Shared.Business;

public class BusinessRequestValidator : AbstractValidator<IBusinessRequest>
{
    public BusinessRequestValidator() : base()
    {
        RuleFor(x => x.LegalName)
            .NotEmpty()
            .WithMessage("Legal name is required")
            .MaximumLength(128)
            .WithMessage("Legal name cannot be longer than 128 characters");

        RuleFor(x => x.DbaName)
            .MaximumLength(128)
            .WithMessage("DBA name cannot be longer than 128 characters");

        RuleFor(x => x.PrimaryEmail.EmailAddress)
            .NotEmpty()
            .WithMessage("Email is required")
            .MaximumLength(256)
            .WithMessage("Email cannot be longer than 256 characters")
            .EmailAddress()
            .WithMessage("Email must be a valid email address");

        // The pattern accepts exactly ten digits: an area code with optional parentheses, then
        // groups of three and four, each optionally preceded by a hyphen, dot or space, so "(555)
        // 123-4567" and "555.123.4567" pass while a leading country code fails.
        RuleFor(x => x.PrimaryPhone.PhoneNumber)
            .NotEmpty()
            .WithMessage("Phone is required")
            .MaximumLength(50)
            .WithMessage("Phone cannot be longer than 50 characters")
            .Matches(new Regex("^\\(?([0-9]{3})\\)?[-. ]?([0-9]{3})[-. ]?([0-9]{4})$"))
            .WithMessage("Phone must be a valid phone number");

        RuleFor(x => x.PrimaryAddress.Street1)
            .NotEmpty()
            .WithMessage("Street 1 is required")
            .MaximumLength(200)
            .WithMessage("Street 1 cannot be longer than 200 characters");

        RuleFor(x => x.PrimaryAddress.Street2)
            .MaximumLength(200)
            .WithMessage("Street 2 cannot be longer than 200 characters");

        RuleFor(x => x.PrimaryAddress.City)
            .NotEmpty()
            .WithMessage("City is required")
            .MaximumLength(100)
            .WithMessage("City cannot be longer than 100 characters");

        RuleFor(x => x.PrimaryAddress.Zipcode)
            .NotEmpty()
            .WithMessage("Zipcode is required")
            .MaximumLength(32)
            .WithMessage("Zipcode cannot be longer than 32 characters");

        // State and country are only checked for null, with no emptiness or length test.
        RuleFor(x => x.PrimaryAddress.State)
            .NotNull()
            .WithMessage("State is required");

        RuleFor(x => x.PrimaryAddress.Country)
            .NotNull()
            .WithMessage("Country is required");
    }
    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        // Limiting validation to the named property lets one field be checked without errors from
        // the others, and an empty list means the field is valid.
        var res = await ValidateAsync(ValidationContext<IBusinessRequest>.CreateWithOptions((IBusinessRequest)model, x => x.IncludeProperties(propertyName)));
        return res.IsValid ? [] : res.Errors.Select(e => e.ErrorMessage);
    };
}
