/*
 * Stored form of a recurring charge: its ids, Converge reference, amount with optional sales tax,
 * schedule, cardholder name, email and address, and payment counters and dates. FullName and
 * TotalAmount are derived and kept out of JSON. UpdateRequest copies the editable fields into a
 * new UpdateRecurringPaymentRequest and flattens Address into separate fields.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;

namespace PRIVETEC.Shared.Merchant.Recurring;

public class RecurringPayment
{
    public Guid? PublicId { get; set; }
    public Guid BusinessPId { get; set; }
    public Guid TerminalPId { get; set; }
    public Guid MerchantPId { get; set; }
    public Guid? CustomerPId { get; set; }
    public string? ConvergeId { get; set; }
    public string? MaskedCard { get; set; }
    public decimal Amount { get; set; }
    public decimal? SalesTax { get; set; }
    public string? Description { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime? NextSkippedDate { get; set; }
    public BillingCyclePeriod BillingCycle { get; set; }
    public SemiMonthlyBillingType? SemiMonthlyBilling { get; set; }
    public bool IsEndOfMonth { get; set; }

    public string? Email { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public Address Address { get; set; }

    public int NumberOfPayments { get; set; }
    public int RecurringBatchCount { get; set; }

    public DateTime? NextPaymentDate { get; set; }
    public DateTime? LastPaymentDate { get; set; }
    public DateTime? CardExpiration { get; set; }

    /// <summary>
    /// A null name part becomes empty, so a null LastName gives a trailing space, as in "Jane ".
    /// </summary>
    [JsonIgnore] public string FullName => $"{this.FirstName} {this.LastName}";

    /// <summary>
    /// A null SalesTax counts as zero: Amount 10.00 with SalesTax 0.80 gives 10.80, and with
    /// SalesTax null it gives 10.00.
    /// </summary>
    [JsonIgnore] public decimal TotalAmount => this.Amount + this.SalesTax.GetValueOrDefault();

    /// <summary>
    /// Address must be non-null or this throws. Card, start, count and expiration fields are not
    /// copied, and SkipPayment stays false. BillingCycle is set after SemiMonthlyBilling, but on a
    /// new object the old cycle is null, so the setter keeps the subtype.
    /// </summary>
    public UpdateRecurringPaymentRequest UpdateRequest() => new()
    {
        RecurringPId = this.PublicId,
        TerminalPId = this.TerminalPId,
        CustomerPId = this.CustomerPId,

        ConvergeId = this.ConvergeId,
        Amount = this.Amount,
        SalesTax = this.SalesTax,
        Description = this.Description,

        Street1 = this.Address.Street1,
        Street2 = this.Address.Street2,
        City = this.Address.City,
        Zipcode = this.Address.Zipcode,
        State = this.Address.State,
        Country = this.Address.Country,

        Email = this.Email,
        FirstName = this.FirstName,
        LastName = this.LastName,

        BillingCycle = this.BillingCycle,
        SemiMonthlyBilling = this.SemiMonthlyBilling,
        NextPaymentDate = this.NextPaymentDate,
        IsEndOfMonth = this.IsEndOfMonth
    };
}
