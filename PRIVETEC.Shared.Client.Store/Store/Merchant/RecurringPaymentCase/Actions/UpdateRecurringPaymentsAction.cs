/*
 * Action carrying the full recurring-payment list that replaces the one held in state.
 */
using PRIVETEC.Shared.Merchant.Recurring;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.RecurringPaymentCase.Actions
{
    public record UpdateRecurringPaymentsAction(List<RecurringPayment> RecurringPayments);
}
