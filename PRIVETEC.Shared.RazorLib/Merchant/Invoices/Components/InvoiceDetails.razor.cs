/*
 * Gives this Blazor component one Invoice input from its parent; EditorRequired only warns in
 * tooling, so the value can still be null at runtime.
 */
using PRIVETEC.Shared.Merchant.Invoices;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Components;

public partial class InvoiceDetails
{
    [Parameter, EditorRequired]
    public Invoice Invoice { get; set; }

    
}
