/*
 * Changes the selected merchant terminal, then dispatches resets for the invoice, customer,
 * installment payment, recurring payment and transaction states.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.InstallmentPaymentCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.RecurringPaymentCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase.Actions;
using PRIVETEC.Shared.Merchant.Merchants;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Selectors;

public class TerminalSelector(IDispatcher dispatcher, IState<MerchantTerminalState> merchantTerminalState)
{
    protected readonly IDispatcher Dispatcher = dispatcher;
    private readonly IState<MerchantTerminalState> _merchantTerminalState = merchantTerminalState;

    public virtual void Select(MerchantTerminal? terminal)
    {
        // Returns early when the requested terminal has the same PublicId as the selected one; for
        // example, selecting terminal X while X is selected does nothing. A null terminal never
        // returns early, even when nothing is selected, so clearing always dispatches the resets.
        if (_merchantTerminalState.Value.SelectedMerchantTerminal?.PublicId == terminal?.PublicId && terminal != null)
        {
            return;
        }

        Dispatcher.Dispatch(new SelectMerchantTerminalAction(terminal));
        Dispatcher.Dispatch(new ResetInvoiceStateAction());
        Dispatcher.Dispatch(new Store.Merchant.CustomerCase.Actions.ResetCustomerStateAction());
        Dispatcher.Dispatch(new ResetInstallmentPaymentStateAction());
        Dispatcher.Dispatch(new ResetRecurringPaymentStateAction());
        Dispatcher.Dispatch(new ResetTransactionStateAction());
    }
}
