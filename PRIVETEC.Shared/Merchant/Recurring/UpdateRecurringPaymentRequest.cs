/*
 * Mutable update payload for a recurring payment. It implements the sale, cardholder, address and
 * recurring interfaces so their shared validators apply to it. Its validator runs five child
 * validators on the whole object. The BillingCycle setter drops the semi-monthly subtype when the
 * cycle it replaces was Semimonthly, and ValidationResult validates again on each read.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Merchant.Cardholder;
using PRIVETEC.Shared.Merchant.Sale;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Recurring;

public class UpdateRecurringPaymentRequest :
    ISaleRequest,
    ICardholderName,
    ICardholderEmail,
    IAddress,
    IValidatable,
    IRecurringPayment,
    IRecurringPaymentRequest,
    IHasValidator<UpdateRecurringPaymentRequestValidator>
{
    [JsonIgnore] public UpdateRecurringPaymentRequestValidator Validator { get; } = new();

    public Guid? RecurringPId { get; set; }
    public Guid? TerminalPId { get; set; }
    public Guid? CustomerPId { get; set; }

    public string? ConvergeId { get; set; }
    public string? InvoiceNumber { get; set; }
    public decimal? Amount { get; set; }
    public decimal? SalesTax { get; set; }
    public string? Description { get; set; }

    public string? Street1 { get; set; }
    public string? Street2 { get; set; }
    public string? City { get; set; }
    public string? Zipcode { get; set; }
    public USState? State { get; set; }
    public Country? Country { get; set; }

    public string? Email { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }

    public bool IsEndOfMonth { get; set; }
    public bool SkipPayment { get; set; }
    public DateTime? NextPaymentDate { get; set; }
    public SemiMonthlyBillingType? SemiMonthlyBilling { get; set; }

    private BillingCyclePeriod? _billingCycle;

    public BillingCyclePeriod? BillingCycle
    {
        get => this._billingCycle;
        set
        {
            // This tests the old value before it is replaced, so reassigning Semimonthly over
            // Semimonthly also clears the subtype. Assign SemiMonthlyBilling after BillingCycle.
            if (this._billingCycle == BillingCyclePeriod.Semimonthly) this.SemiMonthlyBilling = null;

            this._billingCycle = value;
        }
    }


    [JsonIgnore] public ValidationResult ValidationResult => this.Validator.Validate(this);
}

public class UpdateRecurringPaymentRequestValidator : AbstractValidator<UpdateRecurringPaymentRequest>
{
    public UpdateRecurringPaymentRequestValidator()
    {
        // Each child validator checks the same instance, and all of their errors are collected
        // into one result.
        RuleFor(x => x).SetValidator(new RecurringPaymentValidator());
        RuleFor(x => x).SetValidator(new SaleRequestValidator());
        RuleFor(x => x).SetValidator(new CardholderNameValidator());
        RuleFor(x => x).SetValidator(new CardholderEmailValidator());
        RuleFor(x => x).SetValidator(new ConvergeAddressValidator());
    }

    /// <summary>
    /// Same single-property helper, typed for this request so it also reaches the sale, cardholder
    /// and address rules.
    /// </summary>
    public Func<UpdateRecurringPaymentRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await ValidateAsync(ValidationContext<UpdateRecurringPaymentRequest>.CreateWithOptions(model, x => x.IncludeProperties(propertyName)));
        return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
    };
}
