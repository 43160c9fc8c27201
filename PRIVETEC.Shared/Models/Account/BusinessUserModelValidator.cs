/*
 * Validates a business user: the business ID is required, first and last names and email are
 * required with length limits, email must be a valid address, and phone is required and must match
 * a ten-digit pattern. ValidateValue runs only the rules for one named property, for per-field
 * form checks.
 */
using System.Text.RegularExpressions;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Models.Account;

public class BusinessUserModelValidator : AbstractValidator<BusinessUserModel>
{
    public BusinessUserModelValidator()
    {
        RuleFor(x => x.BusinessPId).NotNull();

        // First Name
        RuleFor(x => x.FirstName).NotEmpty().WithMessage("First name is required")
            .MaximumLength(128).WithMessage("First name cannot have more than 128 characters");

        // Last Name
        RuleFor(x => x.LastName).NotEmpty().WithMessage("Last name is required")
            .MaximumLength(128).WithMessage("Last name cannot have more than 128 characters");

        // Email
        RuleFor(x => x.Email).NotEmpty().WithMessage("Email is required")
            .MaximumLength(256).WithMessage("Email cannot have more than 256 characters")
            .EmailAddress().WithMessage("Email must be a valid email address");

        // Phone
        RuleFor(x => x.Phone).NotEmpty().WithMessage("Phone is required")
            .MaximumLength(50).WithMessage("Phone cannot have more than 50 characters")
            .Matches(new Regex(@"^\(?([0-9]{3})\)?[-. ]?([0-9]{3})[-. ]?([0-9]{4})$"))
            .WithMessage("Phone must be a valid phone number");
    }

    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        // IncludeProperties limits execution to the named property's rules, so every returned
        // message belongs to that field. A model that is not a BusinessUserModel makes the cast
        // throw.
        ValidationResult result = await ValidateAsync(ValidationContext<BusinessUserModel>.CreateWithOptions((BusinessUserModel)model, x => x.IncludeProperties(propertyName)));
        return result.IsValid
            ? Array.Empty<string>()
            : result.Errors.Select(e => e.ErrorMessage);
    };
}
