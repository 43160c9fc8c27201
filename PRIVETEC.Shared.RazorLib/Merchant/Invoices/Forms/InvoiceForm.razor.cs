/*
 * Backs an invoice editing form: adding or removing a line item changes the bound invoice in
 * place, then invokes the parent's callback so the owner can react.
 */
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.RazorLib.Merchant.Invoices.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Forms;

public partial class InvoiceForm : ComponentBase
{
    [Parameter, EditorRequired] public Invoice InvoiceCopy { get; set; } = null!;
    [Parameter, EditorRequired] public Action OnInvoiceChanged { get; set; } = null!;

    // Properly handle changes by throwing a callback
    private void AddLineItem()
    {
        InvoiceCopy.AddLineItem();
        // Invoked only after the change, so the callback sees the invoice with the new item
        // already present.
        OnInvoiceChanged.Invoke();
    }
    
    // Properly handle changes by throwing a callback
    private void RemoveLineItem(InvoiceLineItem lineItem)
    {
        InvoiceCopy.RemoveLineItem(lineItem);
        OnInvoiceChanged.Invoke();
    }
}
