/*
 * Fluxor feature state for installment payments, holding a query request, a payment list and a
 * selected payment, all settable. The initial state has a new request, and both the list and the
 * selection are null. ResetState returns that same fresh instance, and Copy rebuilds the state
 * around the current references.
 */
using Fluxor;
using PRIVETEC.Shared.Merchant.Installment;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.InstallmentPaymentCase;

public class InstallmentPaymentState : Feature<InstallmentPaymentState>
{
    public QueryInstallmentPaymentsRequest QueryInstallmentPaymentsRequest { get; set; } =
        new QueryInstallmentPaymentsRequest();

    /// <summary>
    /// Null until the update-list reducer stores a list.
    /// </summary>
    public List<InstallmentPayment> InstallmentPayments { get; set; }
    public InstallmentPayment SelectedInstallmentPayment { get; set; }

    public override string GetName() => "Installment Payments State";

    protected override InstallmentPaymentState GetInitialState()
    {
        return new InstallmentPaymentState();
    }

    public InstallmentPaymentState ResetState()
    {
        return GetInitialState();
    }

    /// <summary>
    /// The copy is shallow: the request, the list and the selection are shared with the old
    /// instance, and only the outer object is new.
    /// </summary>
    public InstallmentPaymentState Copy()
    {
        return new InstallmentPaymentState()
        {
            QueryInstallmentPaymentsRequest = this.QueryInstallmentPaymentsRequest,
            SelectedInstallmentPayment = this.SelectedInstallmentPayment,
            InstallmentPayments = this.InstallmentPayments
        };
    }
}
