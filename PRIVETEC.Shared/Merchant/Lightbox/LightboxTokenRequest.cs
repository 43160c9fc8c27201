/*
 * Describes a lightbox token request, including sale amount, tax, cardholder name, email and
 * address. Country defaults to US, and GetToken and AddToken default to true.
 * LightboxTokenRequestValidator combines its own rules with shared cardholder-name, email and
 * address validators, which apply through the interfaces the request implements. ValidateValue
 * lets a caller check one named property at a time.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Cardholder;
using PRIVETEC.Shared.Merchant.Sale;
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Lightbox
{
    public class LightboxTokenRequest :
        IAddress, ICardholderName, ICardholderEmail, ISaleRequest, IValidatable, ISaleDescription, IVariableTransaction, IHasValidator<LightboxTokenRequestValidator>
    {
        public Guid? TerminalPId { get; set; }
        public Guid? CustomerPId { get; set; }
        public TransactionType? TransactionType { get; set; }
        public string? InvoiceNumber { get; set; }
        public decimal? Amount { get; set; }
        public decimal? SalesTax { get; set; }
        public string? Description { get; set; }
        public string? Email { get; set; }
        public string? FirstName { get; set; }
        public string? LastName { get; set; }
        public string? Street1 { get; set; }
        public string? Street2 { get; set; }
        public string? City { get; set; }
        public string? Zipcode { get; set; }
        public USState? State { get; set; }
        public Country? Country { get; set; } = Enums.Country.US;
        public bool GetToken { get; set; } = true;
        public bool AddToken { get; set; } = true;

        [JsonIgnore]
        public FluentValidation.Results.ValidationResult ValidationResult => Validator.Validate(this);

        [JsonIgnore]
        public LightboxTokenRequestValidator Validator { get; } = new();
    }

    public class LightboxTokenRequestValidator : AbstractValidator<LightboxTokenRequest>
    {
        /// <summary>
        /// Used both as the limit and inside the error text, so both change together.
        /// </summary>
        public const int DESCRIPTION_MAX_LENGTH = 256;
        
        public LightboxTokenRequestValidator()
        {
            RuleFor(x => x.TransactionType)
                    .NotNull()
                    .WithMessage("Transaction Type is required");

            // Passes when Amount is 0 or more and AddToken is false, or when both AddToken and
            // GetToken are true. For example, AddToken true with GetToken false fails at any
            // amount. AddToken false with a null Amount also fails, since null >= 0 is false.
            RuleFor(x => x)
                    .Must(x => (x.Amount >= 0 && !x.AddToken) || (x.AddToken && x.GetToken))
                    .WithMessage("Customer is required");

            RuleFor(x => x.Description)
                .MaximumLength(DESCRIPTION_MAX_LENGTH)
                .WithMessage($"Description cannot exceed {DESCRIPTION_MAX_LENGTH} characters");

            // NotNull lets an empty string through; the length cap is 25 characters.
            RuleFor(x => x.InvoiceNumber)
                .NotNull()
                .WithMessage("Invoice Number is required")
                .MaximumLength(25)
                .WithMessage(SaleRequestValidator.InvoiceNumberMaxLengthExceeded);

            // Uses the same condition as the earlier rule, so any failing request reports both
            // "Customer is required" and "Amount is required".
            RuleFor(x => x)
                .Must(x => (x.Amount >= 0 && !x.AddToken) || (x.AddToken && x.GetToken))
                .WithMessage("Amount is required")
                .Must(x => x.Amount is null || x.Amount >= 0)
                .WithMessage("Amount cannot be negative");

            // Each shared validator runs against this same object through the interface it
            // targets.
            RuleFor(x => x)
                .SetValidator(new CardholderNameValidator());

            RuleFor(x => x)
                .SetValidator(new CardholderEmailValidator());

            RuleFor(x => x)
                .SetValidator(new ConvergeAddressValidator());
        }
        
        /// <summary>
        /// Builds a context limited to propertyName and runs the full validator asynchronously. It
        /// returns no messages when valid, otherwise every error message.
        /// </summary>
        public Func<LightboxTokenRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var proto = ValidationContext<LightboxTokenRequest>.CreateWithOptions(
                model,
                x =>
                {
                    x.IncludeProperties(propertyName);
                });

            var result = await ValidateAsync(proto);
            return result.IsValid ? Array.Empty<string>() : result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
