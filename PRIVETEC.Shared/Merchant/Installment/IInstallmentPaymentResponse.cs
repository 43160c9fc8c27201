/*
 * Shapes installment payment data: id, amounts, batch and installment counts, cardholder contact
 * and address, masked card, billing cycle, dates and skip flag. It matches
 * IRecurringPaymentResponse except that TotalInstallments takes the place of NumberOfPayments.
 * Neither interface inherits the other, so code that handles both must treat each type separately.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;

namespace PRIVETEC.Shared.Merchant.Installment;

public interface IInstallmentPaymentResponse {
    string               Id                   { get; set; }
    decimal              TotalAmount          { get; set; }
    /// <summary>
    /// Amount and SalesTax are get-only, so implementers decide how to produce them, and callers
    /// cannot set them through this interface.
    /// </summary>
    decimal              Amount               { get; }
    decimal?             SalesTax             { get; }
    int                  RecurringBatchCount  { get; set; }
    int                  TotalInstallments    { get; set; }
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
