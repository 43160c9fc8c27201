/*
 * Validates any IAddress. Street 1, city and zipcode are required; both streets and the city are
 * capped at 30 characters and the zipcode at 9; state and country must be set. ValidateValue runs
 * only the named property's rules and returns their messages, so a single field can be checked on
 * its own.
 */
using PRIVETEC.Shared.Account;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Addresses;

public class ConvergeAddressValidator : AbstractValidator<IAddress>
{
    #region Public Fields

    public const int STREET1_MAX_LENGTH = 30;
    public const int STREET2_MAX_LENGTH = 30;
    public const int CITY_MAX_LENGTH = 30;
    public const int ZIPCODE_MAX_LENGTH = 9;
    public static readonly string STREET1_MAX_LENGTH_EXCEEDED = $"Street 1 cannot be longer than {STREET1_MAX_LENGTH} characters";
    public static readonly string STREET2_MAX_LENGTH_EXCEEDED = $"Street 2 cannot be longer than {STREET2_MAX_LENGTH} characters";
    public static readonly string CITY_MAX_LENGTH_EXCEEDED = $"City cannot be longer than {CITY_MAX_LENGTH} characters";
    public static readonly string ZIPCODE_MAX_LENGTH_EXCEEDED = $"Zipcode cannot be longer than {ZIPCODE_MAX_LENGTH} characters";
    public const string STREET1_REQUIRED = "Street 1 is required";
    public const string CITY_REQUIRED = "City is required";
    public const string ZIPCODE_REQUIRED = "Zipcode is required";
    public const string STATE_REQUIRED = "State is required";
    public const string COUNTRY_REQUIRED = "Country is required";

    #endregion

    #region Constructors

    public ConvergeAddressValidator()
    {
        RuleFor(x => x.Street1).NotEmpty().WithMessage(STREET1_REQUIRED)
                               .MaximumLength(STREET1_MAX_LENGTH).WithMessage(STREET1_MAX_LENGTH_EXCEEDED);
        // MaximumLength lets null pass, so a missing Street2 is valid.
        RuleFor(x => x.Street2).MaximumLength(STREET2_MAX_LENGTH).WithMessage(STREET2_MAX_LENGTH_EXCEEDED);
        RuleFor(x => x.City).NotEmpty().WithMessage(CITY_REQUIRED)
                            .MaximumLength(CITY_MAX_LENGTH).WithMessage(CITY_MAX_LENGTH_EXCEEDED);
        // The 9-character cap allows 123456789, but 12345-6789 has 10 characters and fails.
        RuleFor(x => x.Zipcode).NotEmpty().WithMessage(ZIPCODE_REQUIRED)
                               .MaximumLength(ZIPCODE_MAX_LENGTH).WithMessage(ZIPCODE_MAX_LENGTH_EXCEEDED);
        // State and Country are nullable enums, so NotNull serves as the presence check.
        RuleFor(x => x.State).NotNull().WithMessage(STATE_REQUIRED);
        RuleFor(x=>x.Country).NotNull().WithMessage(COUNTRY_REQUIRED);
    }

    #endregion

    #region Public Properties

    public Func<IAddress, string, Task<IEnumerable<string>>> ValidateValue =>
        async (model, propertyName) =>
        {
            // Here the model is already typed as IAddress, so no cast is needed, and no
            // cancellation token is passed.
            var result = await ValidateAsync(ValidationContext<IAddress>.CreateWithOptions(model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
            {
                return Array.Empty<string>();
            }

            return result.Errors.Select(e => e.ErrorMessage);
        };

    #endregion
}
