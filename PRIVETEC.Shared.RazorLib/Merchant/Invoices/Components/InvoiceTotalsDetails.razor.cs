/*
 * Component taking one required invoice from its parent and declaring no logic of its own.
 */
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Components;

public partial class InvoiceTotalsDetails : ComponentBase
{
    [Parameter, EditorRequired]
    public Invoice Invoice { get; set; } = null!;
}
