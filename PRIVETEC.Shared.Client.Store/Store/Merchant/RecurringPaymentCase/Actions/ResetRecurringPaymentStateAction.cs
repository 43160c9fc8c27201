/*
 * Empty action that makes the reducer restore the initial recurring-payment state.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Merchant.RecurringPaymentCase.Actions
{
    public record ResetRecurringPaymentStateAction();
}
