using System.Text.Json.Serialization;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Merchant.Cardholder;
using PRIVETEC.Shared.Merchant.Recurring;
using PRIVETEC.Shared.Merchant.Sale;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Installment
{
    /// <summary>
    /// Carries the sale, cardholder, billing-address and billing-cycle fields for a new instalment
    /// plan. ValidationResult runs every rule each time it is read.
    /// </summary>
    public class CreateInstallmentPaymentRequest : ICreateInstallmentPaymentRequest
    {
        /// <summary>
        /// Terminal the transaction should belong to.
        /// </summary>
        public Guid? TerminalPId { get; set; }

        /// <summary>
        /// The external customer id to use for this payment.
        /// </summary>
        public Guid? CustomerPId { get; set; }

        /// <summary>
        /// Stored card we'll charge for the payment. Overrides any additional customer if defined.
        /// </summary>
        public Guid? StoredCardPId { get; set; }

        /// <summary>
        /// Converge token we will use for the ccsale request.
        /// </summary>
        public string? Token { get; set; }

        /// <summary>
        /// The invoice number to assign to the transaction.
        /// </summary>
        public string? InvoiceNumber { get; set; }

        /// <summary>
        /// The amount to charge excluding sales tax.
        /// </summary>
        public decimal? Amount { get; set; }

        /// <summary>
        /// Sales tax.
        /// </summary>
        public decimal? SalesTax { get; set; }

        /// <summary>
        /// The transaction description to save.
        /// </summary>
        public string? Description { get; set; }

        /// <summary>
        /// The email to associate with the sale. 
        /// Overrides any additional customer if defined.
        /// </summary>
        public string? Email { get; set; }

        /// <summary>
        /// The Cardholder's first name. Overrides any additional customer if defined.
        /// </summary>
        public string? FirstName { get; set; }

        /// <summary>
        /// The Cardholder's last name. Overrides any additional customer if defined.
        /// </summary>
        public string? LastName { get; set; }

        /// <summary>
        /// The address that matches the cardholder's billing address. 
        /// This field is required for address verification (AVS) and should 
        /// be properly captured to ensure approval of e-commerce transactions.
        /// Overrides any additional customer if defined.
        /// </summary>
        public string? Street1 { get; set; }

        /// <summary>
        /// The optional second line of the cardholder's billing address.
        /// Overrides any additional customer if defined.
        /// </summary>
        public string? Street2 { get; set; }

        /// <summary>
        /// The city of the cardholder's billing address. Overrides any additional customer if defined.
        /// </summary>
        public string? City { get; set; }

        /// <summary>
        /// The 5-digit numeric code associated with the cardholder's city (billing address). 
        /// The first (left most) 5 characters of the ZIP Code are verified when the field is provided.
        /// Overrides any additional customer if defined.
        /// </summary>
        public string? Zipcode { get; set; }

        /// <summary>
        /// The state that matches the cardholder's billing address. 
        /// Overrides any additional customer if defined.
        /// </summary>
        public USState? State { get; set; }

        /// <summary>
        /// The country of the cardholder's billing address.
        /// </summary>
        public Country? Country { get; set; } = Enums.Country.US;

        /// <summary>
        /// Must be 1 or more to pass InstallmentPaymentValidator. Null fails as well.
        /// </summary>
        public int? TotalInstallments { get; set; }
        public bool SkipPayment { get; set; }
        public bool IsEndOfMonth { get; set; }
        public DateTime? NextPaymentDate { get; set; }
        public SemiMonthlyBillingType? SemiMonthlyBilling { get; set; }

        /// <summary>
        /// Changing the cycle away from semimonthly drops the semimonthly billing choice, so it
        /// can't linger on another cycle.
        /// </summary>
        public BillingCyclePeriod? BillingCycle
        {
            get => _billingCycle;
            set
            {
                // This tests the previous value, so SemiMonthlyBilling is also cleared when
                // Semimonthly is set again over Semimonthly.
                if(_billingCycle == BillingCyclePeriod.Semimonthly)
                    SemiMonthlyBilling = null;

                _billingCycle = value;
            }
        }

        private BillingCyclePeriod? _billingCycle;

        /// <summary>
        /// Excluded from JSON so serializing the request does not run validation or emit the
        /// validator.
        /// </summary>
        [JsonIgnore]
        public ValidationResult ValidationResult => Validator.Validate(this);

        [JsonIgnore]
        public CreateInstallmentPaymentRequestValidator Validator { get; } = new CreateInstallmentPaymentRequestValidator();

        /// <summary>
        /// Builds a token request from the cardholder and address fields. SalesTax, Description,
        /// the card or token and the billing-cycle fields are not carried over.
        /// </summary>
        public Lightbox.LightboxTokenRequest TokenRequest() => new()
        {
            TerminalPId = TerminalPId,
            CustomerPId = CustomerPId,
            InvoiceNumber = InvoiceNumber,
            Amount = Amount,
            Email = Email,
            FirstName = FirstName,
            LastName = LastName,
            Street1 = Street1,
            Street2 = Street2,
            City = City,
            Zipcode = Zipcode,
            State = State,
            Country = Country,
            GetToken = true,
            AddToken = true,
        };
    }

    /// <summary>
    /// Combines the instalment, recurring, sale, cardholder name, email and address rules. Every
    /// composed validator runs against the whole request.
    /// </summary>
    public class CreateInstallmentPaymentRequestValidator : AbstractValidator<CreateInstallmentPaymentRequest>
    {
        public CreateInstallmentPaymentRequestValidator()
        {
            RuleFor(x => x)
                .SetValidator(new InstallmentPaymentValidator());

            RuleFor(x => x)
                .SetValidator(new RecurringPaymentValidator());

            RuleFor(x => x)
                .SetValidator(new SaleRequestValidator());

            RuleFor(x => x)
                .SetValidator(new CardholderNameValidator());

            RuleFor(x => x)
                .SetValidator(new CardholderEmailValidator());

            RuleFor(x => x)
                .SetValidator(new ConvergeAddressValidator());
        }
        /// <summary>
        /// Checks a single property by name and returns its error messages, or an empty sequence
        /// when it is valid.
        /// </summary>
        public Func<CreateInstallmentPaymentRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<CreateInstallmentPaymentRequest>.CreateWithOptions((CreateInstallmentPaymentRequest)model, x => x.IncludeProperties(propertyName)));
            return result.IsValid ? Array.Empty<string>() : result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
