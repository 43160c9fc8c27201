/*
 * Carries the editable state of an installment payment plan: the amount and tax, the cardholder's
 * name, email and address, the terminal, and the billing schedule. It implements several shared
 * request interfaces so that six separate validators can each check their part of the same object,
 * and its own validator chains them together. ValidationResult runs the combined rules on demand,
 * and ValidateValue limits a run to one named property.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Merchant.Cardholder;
using PRIVETEC.Shared.Merchant.Recurring;
using PRIVETEC.Shared.Merchant.Sale;
using PRIVETEC.Shared.Addresses;
using System.Text.Json.Serialization;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Installment;

public class UpdateInstallmentPaymentRequest
    : ISaleRequest,
    ICardholderName,
    ICardholderEmail,
    IAddress,
    IValidatable,
    IInstallmentPaymentRequest,
    IHasValidator<UpdateInstallmentPaymentRequestValidator>
{
    public Guid? InstallmentPId { get; set; }
    public Guid? TerminalPId { get; set; }
    public Guid? CustomerPId { get; set; }
    public string? ConvergeId { get; set; }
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
    /// <summary>
    /// Defaults to US for new requests.
    /// </summary>
    public Country? Country { get; set; } = Enums.Country.US;
    public int? TotalInstallments { get; set; }
    public bool SkipPayment { get; set; }
    public bool IsEndOfMonth { get; set; }
    public DateTime? NextPaymentDate { get; set; }
    public SemiMonthlyBillingType? SemiMonthlyBilling { get; set; }
    /// <summary>
    /// Backing field that lets the setter see the previous cycle before it is replaced.
    /// </summary>
    private BillingCyclePeriod? _billingCycle;
    public BillingCyclePeriod? BillingCycle
    {
        get => _billingCycle;
        set
        {
            // Reads the old value before the assignment below, so any assignment made while the
            // cycle is Semimonthly clears SemiMonthlyBilling, for example switching from
            // Semimonthly to another cycle; assignments made from any other cycle leave it
            // untouched.
            if (_billingCycle == BillingCyclePeriod.Semimonthly)
                SemiMonthlyBilling = null;
            _billingCycle = value;
        }
    }

    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    [JsonIgnore]
    public UpdateInstallmentPaymentRequestValidator Validator { get; } = new UpdateInstallmentPaymentRequestValidator();
}

public class UpdateInstallmentPaymentRequestValidator : AbstractValidator<UpdateInstallmentPaymentRequest>
{
    public UpdateInstallmentPaymentRequestValidator()
    {
        // Each rule targets the whole object and applies one validator, so messages from all six
        // validators accumulate in a single result.
        RuleFor(x => x).SetValidator(new InstallmentPaymentValidator());
        RuleFor(x => x).SetValidator(new RecurringPaymentValidator());
        RuleFor(x => x).SetValidator(new SaleRequestValidator());
        RuleFor(x => x).SetValidator(new CardholderNameValidator());
        RuleFor(x => x).SetValidator(new CardholderEmailValidator());
        RuleFor(x => x).SetValidator(new ConvergeAddressValidator());
    }

    public Func<UpdateInstallmentPaymentRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        // IncludeProperties restricts the run to the given property name; a valid result yields an
        // empty array, and otherwise the error messages are returned.
        var result = await ValidateAsync(ValidationContext<UpdateInstallmentPaymentRequest>.CreateWithOptions((UpdateInstallmentPaymentRequest)model, x => x.IncludeProperties(propertyName)));
        return result.IsValid
        ? Array.Empty<string>()
        : result.Errors.Select(e => e.ErrorMessage);
    };
}
