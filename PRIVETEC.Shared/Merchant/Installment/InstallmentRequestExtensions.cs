/*
 * Copies the edited plan's installment count onto the current plan, then applies the
 * recurring-schedule updates through UpdateRecurring.
 */
using PRIVETEC.Shared.Merchant.Recurring;

namespace PRIVETEC.Shared.Merchant.Installment
{
    public static class InstallmentRequestExtensions
    {
        public static void UpdateInstallment(this IInstallmentPayment current, IInstallmentPayment updated)
        {
            current.TotalInstallments = updated.TotalInstallments;
            current.UpdateRecurring(updated);
        }
    }
}
