/*
 * Wraps one invoice line item for form binding: each property reads straight from the bound item
 * and, when set, writes the value back, then invokes the parent's callback, so every field edit is
 * reported upward after the item is updated.
 */
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Forms;
using PRIVETEC.Shared.Merchant.Invoices;
using Microsoft.AspNetCore.Components;

public partial class InvoiceLineItemForm : ComponentBase
{
    [Parameter, EditorRequired] public InvoiceLineItem LineItem { get; set; } = null!;
    /// <summary>
    /// Must be supplied, because every setter below invokes it unconditionally after the item has
    /// already been changed.
    /// </summary>
    [Parameter, EditorRequired] public Action OnLineItemChanged { get; set; } = null!;

    public string? UnitDescription
    {
        get => LineItem.UnitDescription;
        set
        {
            LineItem.UnitDescription = value;
            OnLineItemChanged.Invoke();
        }
    }

    public int? Units
    {
        get => LineItem.Units;
        set
        {
            // A null value is passed through unchanged, so clearing the field leaves Units null
            // rather than zero.
            LineItem.Units = value;
            OnLineItemChanged.Invoke();
        }
    }

    public decimal? UnitPrice
    {
        get => LineItem.UnitPrice;
        set
        {
            LineItem.UnitPrice = value;
            OnLineItemChanged.Invoke();
        }
    }

    public decimal? TaxPercent
    {
        get => LineItem.TaxPercent;
        set
        {
            LineItem.TaxPercent = value;
            OnLineItemChanged.Invoke();
        }
    }

    public string? LineItemDescription
    {
        get => LineItem.LineItemDescription;
        set
        {
            LineItem.LineItemDescription = value;
            OnLineItemChanged.Invoke();
        }
    }
}
