/*
 * Action carrying one changed recurring payment to merge into the list and the selection.
 */
using PRIVETEC.Shared.Merchant.Recurring;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.RecurringPaymentCase.Actions
{
    public record UpdateRecurringPaymentAction(RecurringPayment RecurringPayment);
}
