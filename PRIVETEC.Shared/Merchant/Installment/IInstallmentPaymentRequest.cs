/*
 * Joins the recurring request and installment contracts; one public TotalInstallments property in
 * a class satisfies both declarations.
 */
using PRIVETEC.Shared.Merchant.Recurring;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Merchant.Installment;

public interface IInstallmentPaymentRequest : IRecurringPaymentRequest, IInstallmentPayment, IValidatable {
    int? TotalInstallments { get; set; }
}
