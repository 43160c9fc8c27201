/*
 * Fluxor reducers for the installment-payment part of CustomerState, each driven by a
 * customer-scoped installment action. Three of them copy the action's request, list or selected
 * payment into the matching property and return Copy(). The fourth replaces one payment by
 * PublicId in the loaded list and refreshes the selection when the selection is that same payment.
 * Every reducer changes the incoming state before copying it.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Installment;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Reducers;

public static class InstallmentPaymentReducers
{
    [ReducerMethod]
    public static CustomerState UpdateInstallmentPaymentsRequestAction(
        CustomerState state,
        UpdateCustomerInstallmentPaymentsRequestAction action
    )
    {
        // The request is stored as given; these reducers do not run any query.
        state.QueryInstallmentPaymentsRequest = action.Request;
        return state.Copy();
    }
    [ReducerMethod]
    public static CustomerState UpdateInstallmentPaymentsAction(
        CustomerState state,
        UpdateCustomerInstallmentPaymentsAction action
    )
    {
        // The list reference from the action is stored directly, so later changes to that list
        // show up in the state.
        state.InstallmentPayments = action.InstallmentPayments;
        return state.Copy();
    }
    [ReducerMethod]
    public static CustomerState SelectInstallmentPaymentAction(
        CustomerState state,
        SelectCustomerInstallmentPaymentAction action
    )
    {
        // A null payment in the action clears the selection.
        state.SelectedInstallmentPayment = action.InstallmentPayment;
        return state.Copy();
    }
    [ReducerMethod]
    public static CustomerState UpdateInstallmentPaymentAction(
        CustomerState state,
        UpdateCustomerInstallmentPaymentAction action
    )
    {
        // Entries are matched on PublicId through the shared Replace extension. If nothing is
        // selected, the comparison below yields a null left side, so the selection is set only
        // when the incoming PublicId is null too.
        state.InstallmentPayments.Replace(
            x => x.PublicId == action.InstallmentPayment.PublicId,
            action.InstallmentPayment
        );
        // Also update the currently selected installment payment if it matches the installment payment to be updated
        // Do not update the currently selected installment payment if they points to other installment payments
        state.SelectedInstallmentPayment =
            state.SelectedInstallmentPayment?.PublicId == action.InstallmentPayment.PublicId
                ? action.InstallmentPayment
                : state.SelectedInstallmentPayment;
        // Copy runs after both the list and the selection have changed, so the returned state
        // carries both changes.
        return state.Copy();
    }
}
