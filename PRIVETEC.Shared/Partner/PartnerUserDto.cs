/*
 * Editable partner-user record with a role list and a FluentValidation validator. Each instance
 * creates its own PartnerUserDtoValidator, and ValidationResult reruns every rule on each read,
 * while the validator's ValidateValue delegate checks one named property for field-level
 * validation. Copy gives the new instance its own role list, and GetLoggedInUser projects the
 * identity fields into a LoggedInUser.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Users;
using FluentValidation;
using FluentValidation.Results;


namespace PRIVETEC.Shared.Partner;

public class PartnerUserDto
{
    public PartnerUserDto()
    {
    }

    /// <summary>
    /// Leaves the names, email and phone null, so validation fails on each of them until they are
    /// filled.
    /// </summary>
    public PartnerUserDto(Guid? accountantPId)
    {
        AccountantPId = accountantPId;
    }

    public string      Id        { get; set; }
    public Guid?       AccountantPId { get; set; }
    public string      FirstName { get; set; }
    public string      LastName  { get; set; }
    public string      Email     { get; set; }
    public string      Phone     { get; set; }

    /// <summary>
    /// Starts empty; AddRole appends without checking for duplicates, so a role can appear twice,
    /// and RemoveRole drops every copy.
    /// </summary>
    public List<AccountantUserRole> Roles { get; set; } = new List<AccountantUserRole>();

    [JsonIgnore]
    public PartnerUserDtoValidator Validator { get; } = new PartnerUserDtoValidator();

    [JsonIgnore]
    public string FullName => $"{FirstName} {LastName}";

    /// <summary>
    /// Each read runs every rule again, so keep the result when checking it more than once.
    /// </summary>
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator?.Validate(this);


    /// <summary>
    /// Roles.ToList() gives the copy its own list, so adding or removing roles on one does not
    /// affect the other; a null Roles throws here.
    /// </summary>
    public PartnerUserDto Copy()
    {
        return new PartnerUserDto
        {
            Id        = Id,
            AccountantPId  = AccountantPId,
            FirstName = FirstName,
            LastName  = LastName,
            Email     = Email,
            Phone     = Phone,
            Roles     = Roles.ToList()
        };
    }

    /// <summary>
    /// Passes default for the final argument.
    /// </summary>
    public LoggedInUser GetLoggedInUser() => new LoggedInUser(Id, FirstName, LastName, Email, Phone, default);

    public void AddRole(AccountantUserRole role)
    {
        Roles.Add(role);
    }

    public void RemoveRole(AccountantUserRole role)
    {
        // Removes every equal entry, not just the first; the null-conditional skips a null list,
        // whereas AddRole throws on one.
        Roles?.RemoveAll(x => x == role);
    }
}

public class PartnerUserDtoValidator : AbstractValidator<PartnerUserDto>
{
    public PartnerUserDtoValidator()
    {
        // Only null is rejected.
        RuleFor(x => x.AccountantPId)
            .NotNull();

        RuleFor(x => x.FirstName)
            .NotEmpty().WithMessage("First name is required")
            .MaximumLength(128).WithMessage("First name cannot have more than 128 characters");

        RuleFor(x => x.LastName)
            .NotEmpty().WithMessage("Last name is required")
            .MaximumLength(128).WithMessage("Last name cannot have more than 128 characters");

        // AspNetCoreCompatible mode accepts a value with only one '@' that is neither first nor
        // last.
        RuleFor(x => x.Email)
            .NotEmpty().WithMessage("Email is required")
            .MaximumLength(256).WithMessage("Email cannot have more than 256 characters")
            .EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible)
            .WithMessage("Email must be a valid email address");
        
        // The pattern takes ten digits grouped 3-3-4, with optional parentheses around the first
        // group and an optional '-', '.' or space between groups, so "(555) 123-4567" and
        // "555.123.4567" both pass.
        RuleFor(x => x.Phone)
            .NotEmpty().WithMessage("Phone is required")
            .MaximumLength( 50).WithMessage("Phone cannot have more than 50 characters")
            .Matches("^\\(?([0-9]{3})\\)?[-. ]?([0-9]{3})[-. ]?([0-9]{4})$")
            .WithMessage("Phone must be a valid phone number");
    }

    /// <summary>
    /// Casts model to PartnerUserDto, so another type throws InvalidCastException;
    /// IncludeProperties runs only the rules for the named property, and an empty sequence means
    /// that property is valid.
    /// </summary>
    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(
            ValidationContext<PartnerUserDto>.CreateWithOptions((PartnerUserDto)model, x => x.IncludeProperties(propertyName))
        );

        if (result.IsValid)
            return [];

        return result.Errors.Select(e => e.ErrorMessage);
    };
}
