/*
 * Fluxor reducers for invoices. Each one writes onto the incoming state, then returns Copy() so
 * that a new instance holding the same references is emitted. Reset discards everything, including
 * the query request.
 */
using Fluxor;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase.Actions;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase;

public static class InvoiceReducers
{
    [ReducerMethod]
    public static InvoiceState ResetInvoiceStateAction(InvoiceState state, ResetInvoiceStateAction action)
    {
        return state.ResetState();
    }

    [ReducerMethod]
    public static InvoiceState UpdateInvoicesAction(InvoiceState state, UpdateInvoicesAction action)
    {
        state.Invoices = action.Invoices;
        return state.Copy();
    }

    [ReducerMethod]
    public static InvoiceState SelectInvoiceAction(InvoiceState state, SelectInvoiceAction action)
    {
        // Assigned without a check, so this action can set the selection to any invoice, including
        // one not in the list.
        state.SelectedInvoice = action.Invoice;
        return state.Copy();
    }

    [ReducerMethod]
    public static InvoiceState UpdateInvoiceAction(InvoiceState state, UpdateInvoiceAction action)
    {
        // With no list loaded yet, the null-conditional skips this step, but the selection check
        // below still runs. Action.Invoice must be non-null.
        state.Invoices?.Replace(x => x.PublicId == action.Invoice.PublicId, action.Invoice);
        state.SelectedInvoice = state.SelectedInvoice?.PublicId == action.Invoice.PublicId ? action.Invoice : state.SelectedInvoice;
        return state.Copy();
    }
}
