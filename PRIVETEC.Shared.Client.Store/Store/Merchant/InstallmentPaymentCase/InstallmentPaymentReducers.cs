/*
 * Fluxor reducers for installment payments. Unlike the batch reducers, they assign to the incoming
 * state's properties and then return Copy(), which gives Fluxor a new instance holding the same
 * references. Reset replaces everything with a fresh initial state.
 */
using Fluxor;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InstallmentPaymentCase.Actions;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.InstallmentPaymentCase;

public static class InstallmentPaymentReducers
{
    [ReducerMethod]
    public static InstallmentPaymentState ResetInstallmentPaymentStateAction(InstallmentPaymentState state, ResetInstallmentPaymentStateAction action)
    {
        return state.ResetState();
    }

    [ReducerMethod]
    public static InstallmentPaymentState UpdateInstallmentPaymentsAction(InstallmentPaymentState state,
        UpdateInstallmentPaymentsAction action)
    {
        state.InstallmentPayments = action.InstallmentPayments;
        return state.Copy();
    }

    [ReducerMethod]
    public static InstallmentPaymentState UpdateInstallmentPaymentAction(InstallmentPaymentState state, UpdateInstallmentPaymentAction action)
    {
        // The return value of Replace is not used, and the list is not null-checked before the
        // call. The selection is swapped only when its PublicId matches; otherwise the current
        // selection is kept.
        state.InstallmentPayments.Replace(x => x.PublicId == action.InstallmentPayment.PublicId, action.InstallmentPayment);
        state.SelectedInstallmentPayment =
            state.SelectedInstallmentPayment?.PublicId == action.InstallmentPayment.PublicId
                ? action.InstallmentPayment
                : state.SelectedInstallmentPayment;
        return state.Copy();
    }
}
