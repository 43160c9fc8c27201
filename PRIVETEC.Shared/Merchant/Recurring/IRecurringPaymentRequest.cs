/*
 * Joins the schedule, sale request and validation contracts, and adds the ids, invoice, amounts,
 * address and contact fields used to set up a recurring payment.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Merchant.Sale;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Merchant.Recurring;

public interface IRecurringPaymentRequest : IRecurringPayment, ISaleRequest, IValidatable {
    Guid?                  TerminalPId        { get; set; }
    Guid?                  CustomerPId        { get; set; }
    string?                InvoiceNumber      { get; set; }
    decimal?               Amount             { get; set; }
    decimal?               SalesTax           { get; set; }
    /// <summary>
    /// Description, BillingCycle, SemiMonthlyBilling, NextPaymentDate, IsEndOfMonth and SkipPayment
    /// repeat members of IRecurringPayment with identical types. One public property in an
    /// implementing class serves both declarations, and access through this interface uses these
    /// declarations.
    /// </summary>
    string?                Description        { get; set; }
    string?                Street1            { get; set; }
    string?                Street2            { get; set; }
    string?                City               { get; set; }
    string?                Zipcode            { get; set; }
    USState?               State              { get; set; }
    Country?               Country            { get; set; }
    string?                FirstName          { get; set; }
    string?                LastName           { get; set; }
    string?                Email              { get; set; }
    BillingCyclePeriod?    BillingCycle       { get; set; }
    SemiMonthlyBillingType? SemiMonthlyBilling { get; set; }
    DateTime?              NextPaymentDate    { get; set; }
    bool                   IsEndOfMonth       { get; set; }
    bool                   SkipPayment        { get; set; }
}
