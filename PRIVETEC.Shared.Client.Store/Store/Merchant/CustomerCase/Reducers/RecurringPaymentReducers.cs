/*
 * Fluxor reducers for the recurring-payment part of CustomerState, driven by customer-scoped
 * recurring actions. Each reducer assigns the action's request, list or selection to the incoming
 * state and returns Copy(). The single-payment update swaps the entry with the same PublicId in
 * the loaded list and keeps the selection in step when it refers to that same payment.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Recurring;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Reducers;

public static class RecurringPaymentReducers
{
    [ReducerMethod]
    public static CustomerState UpdateRecurringPaymentsRequestAction(
        CustomerState state,
        UpdateCustomerRecurringPaymentsRequestAction action
    )
    {
        // The request is stored without being sent anywhere; the list only changes through
        // UpdateCustomerRecurringPaymentsAction.
        state.QueryRecurringPaymentsRequest = action.Request;
        return state.Copy();
    }
    [ReducerMethod]
    public static CustomerState UpdateRecurringPaymentsAction(
        CustomerState state,
        UpdateCustomerRecurringPaymentsAction action
    )
    {
        // The action's list is stored by reference and replaces any earlier list whole.
        state.RecurringPayments = action.RecurringPayments;
        return state.Copy();
    }
    [ReducerMethod]
    public static CustomerState SelectRecurringPaymentAction(
        CustomerState state,
        SelectCustomerRecurringPaymentAction action
    )
    {
        // A null payment in the action clears the selection.
        state.SelectedRecurringPayment = action.RecurringPayment;
        return state.Copy();
    }
    [ReducerMethod]
    public static CustomerState UpdateRecurringPaymentAction(
        CustomerState state,
        UpdateCustomerRecurringPaymentAction action
    )
    {
        // The shared Replace extension finds the entry by PublicId. If no payment is selected, the
        // comparison below has null on its left side, so the selection is set only when the
        // incoming PublicId is null as well.
        state.RecurringPayments.Replace(
            x => x.PublicId == action.RecurringPayment.PublicId,
            action.RecurringPayment
        );
        // Also update the currently selected recurring payment if it matches the recurring payment to be updated
        // Do not update the currently selected recurring payment if they points to other recurring payments
        state.SelectedRecurringPayment =
            state.SelectedRecurringPayment?.PublicId == action.RecurringPayment.PublicId
                ? action.RecurringPayment
                : state.SelectedRecurringPayment;
        // The list and selection are both changed before Copy, so one new state carries both.
        return state.Copy();
    }
}
