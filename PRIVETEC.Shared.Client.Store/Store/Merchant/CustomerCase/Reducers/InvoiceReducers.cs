/*
 * Fluxor reducers for the invoice part of CustomerState, driven by customer-scoped invoice
 * actions. The request, list and selection reducers each store the action's value and return
 * Copy(). The single-invoice update replaces the matching list entry by PublicId and refreshes the
 * selection only when it is the same invoice.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Invoices;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Reducers;

public static class InvoiceReducers
{
    [ReducerMethod]
    public static CustomerState UpdateInvoicesRequestAction(
        CustomerState state,
        UpdateCustomerInvoicesRequestAction action
    )
    {
        // Only the stored request changes; the loaded Invoices list stays as it was until
        // UpdateCustomerInvoicesAction arrives.
        state.QueryInvoicesRequest = action.Request;
        return state.Copy();
    }
    [ReducerMethod]
    public static CustomerState UpdateInvoicesAction(
        CustomerState state,
        UpdateCustomerInvoicesAction action
    )
    {
        // Replaces the whole list with the action's list reference.
        state.Invoices = action.Invoices;
        return state.Copy();
    }
    [ReducerMethod]
    public static CustomerState SelectInvoiceAction(
        CustomerState state,
        SelectCustomerInvoiceAction action
    )
    {
        // A null invoice in the action clears the selection.
        state.SelectedInvoice = action.Invoice;
        return state.Copy();
    }
    [ReducerMethod]
    public static CustomerState UpdateInvoiceAction(
        CustomerState state,
        UpdateCustomerInvoiceAction action
    )
    {
        // Matching uses PublicId through the shared Replace extension. With no selection, the
        // comparison below has null on its left side and keeps the selection unless the incoming
        // PublicId is null.
        state.Invoices.Replace(x => x.PublicId == action.Invoice.PublicId, action.Invoice);
        // Also update the currently selected invoice if it matches the invoice to be updated
        // Do not update the currently selected invoice if they points to other invoices
        state.SelectedInvoice =
            state.SelectedInvoice?.PublicId == action.Invoice.PublicId
                ? action.Invoice
                : state.SelectedInvoice;
        return state.Copy();
    }
}
