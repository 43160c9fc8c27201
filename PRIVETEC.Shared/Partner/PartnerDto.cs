/*
 * Carries a partner's identity, contact details, address, status, and program and pricing
 * settings, and checks them with FluentValidation rules. The DTO exposes its validator and a
 * computed ValidationResult. The extension makes a detached copy for editing. The validator's
 * ValidateValue lets a form check one property at a time by name.
 */
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Contracts.Database;
using FluentValidation;
using FluentValidation.Results;
using ValidationResult = FluentValidation.Results.ValidationResult;

namespace PRIVETEC.Shared.Partner;

public class PartnerDto : IDbObject, IValidatable, IHasValidator<PartnerDtoValidator>
{
    public Guid? PublicId { get; set; }
    public string LegalName { get; set; } = string.Empty;
    public string DbaName { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
    public string Phone { get; set; } = string.Empty;
    public Address Address { get; set; } = new();
    public AccountantStatus Status { get; set; }
    public DateTimeOffset DateCreatedUtc { get; set; } = DateTimeOffset.Now;
    public PartnerProgramDetails PartnerProgram { get; set; } = new();
    public PartnerWholesaleDefaultPricing WholesaleDefaultPricing { get; set; } = new();
    
    /// <summary>
    /// Each read builds a fresh validator instance, and JsonIgnore keeps it and the result out of
    /// serialized payloads.
    /// </summary>
    [JsonIgnore]
    public PartnerDtoValidator Validator => new ();
    
    /// <summary>
    /// Reruns every rule on each read, so it reflects the current property values rather than a
    /// stored result.
    /// </summary>
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
}

public static class PartnerDtoExtensions
{
    /// <summary>
    /// Scalars are assigned directly, and the nested address, program and pricing objects go
    /// through their own Copy. A null nested object stays null because of the ?. operator.
    /// </summary>
    public static PartnerDto Copy(this PartnerDto partner)
        => new()
        {
            PublicId = partner.PublicId,
            LegalName = partner.LegalName,
            DbaName = partner.DbaName,
            Email = partner.Email,
            Phone = partner.Phone,
            Address = partner.Address?.Copy(),
            Status = partner.Status,
            DateCreatedUtc = partner.DateCreatedUtc,
            PartnerProgram = partner.PartnerProgram?.Copy(),
            WholesaleDefaultPricing = partner.WholesaleDefaultPricing?.Copy()
        };
}

public class PartnerDtoValidator : AbstractValidator<PartnerDto>
{
    public PartnerDtoValidator()
    {
        // The same constants feed both the rules and the message text, so changing a limit updates
        // its message too.
        const int LEGAL_NAME_MAX_LENGTH = 128;
        const int DBA_NAME_MAX_LENGTH = 128;
        const int EMAIL_MAX_LENGTH = 256;
        const int PHONE_MAX_LENGTH = 50;
        const int STREET1_MAX_LENGTH = 200;
        const int STREET2_MAX_LENGTH = 200;
        const int CITY_MAX_LENGTH = 100;
        const int ZIP_MAX_LENGTH = 32;

        // NotEmpty rejects null, empty and whitespace-only strings, while MaximumLength lets null
        // through, so an optional field such as DbaName passes when blank.
        RuleFor(x => x.LegalName).NotEmpty()
            .WithMessage("Legal name is required")
            .MaximumLength(LEGAL_NAME_MAX_LENGTH).WithMessage(
                $"Legal name cannot be longer than {LEGAL_NAME_MAX_LENGTH} characters");

        RuleFor(x => x.DbaName).MaximumLength(DBA_NAME_MAX_LENGTH).WithMessage(
            $"DBA name cannot be longer than {DBA_NAME_MAX_LENGTH} characters");
        
        RuleFor(x => x.Email).NotEmpty()
            .WithMessage("Email is required")
            .MaximumLength(EMAIL_MAX_LENGTH).WithMessage(
                $"Email cannot be longer than {EMAIL_MAX_LENGTH} characters")
            .EmailAddress().WithMessage(
                "Email must be a valid email address");
        RuleFor(x => x.Phone).NotEmpty()
            .WithMessage("Phone is required")
            .MaximumLength(PHONE_MAX_LENGTH)
            .WithMessage($"Phone cannot be longer than {PHONE_MAX_LENGTH} characters")
            .Matches(new Regex(@"^\(?([0-9]{3})\)?[-. ]?([0-9]{3})[-. ]?([0-9]{4})$"))
            .WithMessage("Phone must be a valid phone number");
        
        // Address rules reach into the nested object: Street1, City and Zipcode are required and
        // length-capped, while Street2 is only capped.
        RuleFor(x => x.Address.Street1).NotEmpty()
            .WithMessage("Street 1 is required")
            .MaximumLength(STREET1_MAX_LENGTH)
            .WithMessage($"Street 1 cannot be longer than {STREET1_MAX_LENGTH} characters");
        RuleFor(x => x.Address.Street2).MaximumLength(STREET2_MAX_LENGTH)
            .WithMessage($"Street 2 cannot be longer than {STREET2_MAX_LENGTH} characters");
        RuleFor(x => x.Address.City).NotEmpty()
            .WithMessage("City is required")
            .MaximumLength(CITY_MAX_LENGTH)
            .WithMessage($"City cannot be longer than {CITY_MAX_LENGTH} characters");
        RuleFor(x => x.Address.Zipcode).NotEmpty()
            .WithMessage("Zipcode is required")
            .MaximumLength(ZIP_MAX_LENGTH)
            .WithMessage($"Zipcode cannot be longer than {ZIP_MAX_LENGTH} characters");
        RuleFor(x => x.Address.State).NotNull()
            .WithMessage("State is required");
        RuleFor(x => x.Address.Country).NotNull()
            .WithMessage("Country is required");
    }
    
    public Func<PartnerDto, string, Task<IEnumerable<string>>> ValidateValue =>
        async (model, propertyName) =>
        {
            // IncludeProperties limits the run to rules for the named property, so checking Email
            // reports only email messages. An empty sequence means that property passed.
            var result = await ValidateAsync(ValidationContext<PartnerDto>.CreateWithOptions(
                (PartnerDto)model, x => x.IncludeProperties(propertyName)));
            return result.IsValid
                ? Array.Empty<string>()
                : result.Errors.Select(e => e.ErrorMessage);
        };
}
