/*
 * Holds the core schedule fields of a recurring payment: skip flag, end-of-month flag, next date,
 * semi-monthly option, billing cycle and description. Fields that may be left unset use nullable
 * types.
 */
using PRIVETEC.Shared.Enums.Converge;

namespace PRIVETEC.Shared.Merchant.Recurring;

public interface IRecurringPayment {
    bool                          SkipPayment        { get; set; }
    bool                          IsEndOfMonth       { get; set; }
    DateTime?                     NextPaymentDate    { get; set; }
    SemiMonthlyBillingType?       SemiMonthlyBilling { get; set; }
    BillingCyclePeriod?           BillingCycle       { get; set; }
    string?                       Description        { get; set; }
}
