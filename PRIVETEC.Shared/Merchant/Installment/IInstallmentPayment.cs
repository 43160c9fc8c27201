/*
 * Extends the recurring payment contract with an optional total count of installments.
 */
using PRIVETEC.Shared.Merchant.Recurring;

namespace PRIVETEC.Shared.Merchant.Installment;

public interface IInstallmentPayment : IRecurringPayment {
    int? TotalInstallments { get; set; }
}
