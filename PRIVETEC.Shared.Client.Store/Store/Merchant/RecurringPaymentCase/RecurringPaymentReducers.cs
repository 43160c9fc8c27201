/*
 * Fluxor reducers for the recurring-payment feature: a reset returns a fresh initial state, a list
 * update stores the incoming list, and a single update puts the payment into the list and the
 * selection wherever PublicId matches. Both updates change the current instance and then return a
 * shallow copy of it.
 */
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.RecurringPaymentCase
{
    public static class RecurringPaymentReducers
    {
        [ReducerMethod]
        public static RecurringPaymentState ResetRecurringPaymentStateAction(
            RecurringPaymentState state,
            Client.Store.Store.Merchant.RecurringPaymentCase.Actions.ResetRecurringPaymentStateAction action)
        {
            return state.ResetState();
        }

        [ReducerMethod]
        public static RecurringPaymentState UpdateRecurringPaymentsAction(
            RecurringPaymentState state,
            Client.Store.Store.Merchant.RecurringPaymentCase.Actions.UpdateRecurringPaymentsAction action)
        {
            state.RecurringPayments = action.RecurringPayments;

            return state.Copy();
        }

        [ReducerMethod]
        public static RecurringPaymentState UpdateRecurringPaymentAction(
            RecurringPaymentState state,
            Client.Store.Store.Merchant.RecurringPaymentCase.Actions.UpdateRecurringPaymentAction action)
        {
            // RecurringPayments is null until a list update has run.
            state.RecurringPayments.Replace(x => x.PublicId == action.RecurringPayment.PublicId, action.RecurringPayment);

            // With nothing selected, the null-conditional yields null, so the selection stays null
            // when the incoming PublicId is set.
            state.SelectedRecurringPayment = state.SelectedRecurringPayment?.PublicId == action.RecurringPayment.PublicId ? action.RecurringPayment : state.SelectedRecurringPayment;

            return state.Copy();
        }
    }
}
