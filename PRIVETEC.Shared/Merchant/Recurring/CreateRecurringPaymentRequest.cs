/*
 * Describes a request to set up a recurring card payment: terminal, customer, stored card or
 * token, amount, cardholder name, email and address, and the billing schedule. Its validator
 * checks the whole object against five shared rule sets, and TokenRequest turns the cardholder
 * fields into a Lightbox token request.
 */
using System;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Merchant.Cardholder;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Merchant.Sale;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Recurring;

public class CreateRecurringPaymentRequest : ICreateRecurringPaymentRequest, IHasValidator<CreateRecurringPaymentRequestValidator>
{
    public Guid? TerminalPId { get; set; }
    public Guid? CustomerPId { get; set; }
    public Guid? StoredCardPId { get; set; }
    public string? Token { get; set; }
    public decimal? Amount { get; set; }
    public decimal? SalesTax { get; set; }
    public string? Description { get; set; }
    public string? InvoiceNumber { get; set; }
    public string? Email { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public string? Street1 { get; set; }
    public string? Street2 { get; set; }
    public string? City { get; set; }
    public string? Zipcode { get; set; }
    public USState? State { get; set; }
    /// <summary>
    /// Defaults to US, but an object initializer that sets Country, such as CreateRecurringRequest
    /// on a stored card, replaces the default, even with null.
    /// </summary>
    public Country? Country { get; set; } = Enums.Country.US;
    public BillingCyclePeriod? BillingCycle { get; set; }
    public SemiMonthlyBillingType? SemiMonthlyBilling { get; set; }
    public DateTime? NextPaymentDate { get; set; }
    public bool IsEndOfMonth { get; set; }
    public bool SkipPayment { get; set; }

    /// <summary>
    /// Runs the validator again on every read, so the result reflects the current field values;
    /// JsonIgnore keeps it out of serialized JSON.
    /// </summary>
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);

    /// <summary>
    /// Copies terminal, customer, invoice, amount and cardholder fields and sets GetToken and
    /// AddToken; SalesTax, Description, StoredCardPId, Token and the schedule fields are not passed
    /// on.
    /// </summary>
    public LightboxTokenRequest TokenRequest() =>
        new()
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
            AddToken = true
        };

    /// <summary>
    /// Each request instance gets its own validator when it is constructed.
    /// </summary>
    [JsonIgnore]
    public CreateRecurringPaymentRequestValidator Validator { get; } = new();
}

public class CreateRecurringPaymentRequestValidator : AbstractValidator<CreateRecurringPaymentRequest>
{
    public CreateRecurringPaymentRequestValidator()
    {
        // Each rule targets the whole object, so every shared validator applies its own rules to
        // this same instance.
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
    /// Validates only the named property and yields its error messages, or an empty sequence when
    /// it passes, for checking one field at a time.
    /// </summary>
    public Func<CreateRecurringPaymentRequest, string, Task<IEnumerable<string>>> ValidateValue =>
        async (model, propertyName) =>
        {
            ValidationResult result = await ValidateAsync(ValidationContext<CreateRecurringPaymentRequest>.CreateWithOptions(model, x => x.IncludeProperties(propertyName)));
            return result.IsValid
                ? []
                : result.Errors.Select(e => e.ErrorMessage);
        };
}
