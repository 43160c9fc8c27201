/*
 * Renders InvoicePaidDisplay at /invoice-paid, with no Authorize or Layout attribute of its own.
 */
using PRIVETEC.Shared.RazorLib.Merchant.Invoices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.Invoices;

[Route("/invoice-paid")]
public class _InvoicePaid : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InvoicePaidDisplay>(0);
        builder.CloseComponent();
    }
}
