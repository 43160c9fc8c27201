/*
 * Shapes recurring payment data: id, amounts, batch and payment counts, cardholder contact and
 * address, masked card, billing cycle, dates and skip flag.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;

namespace PRIVETEC.Shared.Merchant.Recurring;

public interface IRecurringPaymentResponse {
    string               Id                   { get; set; }
    decimal              TotalAmount          { get; set; }
    /// <summary>
    /// Only Amount and SalesTax lack setters, so implementers decide how they are produced, and
    /// callers cannot assign them through this interface.
    /// </summary>
    decimal              Amount               { get; }
    decimal?             SalesTax             { get; }
    int                  RecurringBatchCount  { get; set; }
    /// <summary>
    /// NumberOfPayments sits where the installment response has TotalInstallments; otherwise the
    /// two interfaces match member for member but are unrelated by inheritance.
    /// </summary>
    int                  NumberOfPayments     { get; set; }
    string?              Email                { get; set; }
    string?              FirstName            { get; set; }
    string?              LastName             { get; set; }
    string?              Street1              { get; set; }
    string?              Street2              { get; set; }
    string?              City                 { get; set; }
    string?              Zipcode              { get; set; }
    USState?             State                { get; set; }
    Country?             Country              { get; set; }
    string?              MaskedCardNumber     { get; set; }
    BillingCyclePeriod?  BillingCycle         { get; set; }
    DateTime?            StartPaymentDate     { get; set; }
    DateTime?            NextPaymentDate      { get; set; }
    DateTime?            CardExpiration       { get; set; }
    bool                 SkipPayment          { get; set; }
}
