/*
 * Forwards the invoice GUID from /pay-invoice/{id} to InvoicePaymentDisplay. It carries no
 * Authorize or Layout attribute, and ids that are not GUIDs do not match the route.
 */
using System;
using PRIVETEC.Shared.RazorLib.Merchant.Invoices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.Invoices;

[Route("/pay-invoice/{InvoicePId:guid}")]
public class _InvoicePayment : ComponentBase
{
    [Parameter]
    public Guid InvoicePId { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InvoicePaymentDisplay>(0);
        builder.AddComponentParameter(1, "InvoicePId", InvoicePId);
        builder.CloseComponent();
    }
}
