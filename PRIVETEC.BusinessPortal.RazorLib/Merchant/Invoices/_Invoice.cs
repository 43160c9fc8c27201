/*
 * Shows one invoice under two URLs: the merchant-wide /merchant/invoices/{id} and the
 * customer-scoped /merchant/customers/{customer}/invoices/{id}. After the ViewInvoice role check,
 * it cascades a bool named CustomerRequest to everything beneath it and hands both ids to
 * InvoiceDisplay.
 */
using System;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Merchant.Invoices;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.Invoices;

[Route("/merchant/invoices/{InvoicePId:guid}")]
[Route("/merchant/customers/{CustomerPId:guid}/invoices/{InvoicePId:guid}")]
[Authorize]
[Layout(typeof(MerchantTerminalLayout))]
public partial class _Invoice : ComponentBase
{
    /// <summary>
    /// Filled only on the customer-scoped route; on /merchant/invoices/{id} it stays null, which
    /// makes CustomerRequest false.
    /// </summary>
    [Parameter] 
    public Guid? CustomerPId { get; set; }
    /// <summary>
    /// Both routes carry this segment with a guid constraint, so the router always sets it despite
    /// the nullable type.
    /// </summary>
    [Parameter] 
    public Guid? InvoicePId { get; set; }

    /// <summary>
    /// True on the customer-scoped route (the customer's invoice list links there), as
    /// InvoicesDisplay reads it: InvoiceDisplay then works in the customer's store and returns to
    /// the customer's invoices.
    /// </summary>
    public bool CustomerRequest => CustomerPId is not null;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AuthorizationView<AuthRole>>(0);
        builder.AddComponentParameter(1, "Role", AuthRole.ViewInvoice);
        builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
        {
            // The value is cascaded by name, so descendants must ask for the same name string; a
            // receiver with a different name keeps its default false.
            content.OpenComponent<CascadingValue<bool>>(3);
            content.AddComponentParameter(4, "Value", CustomerRequest);
            content.AddComponentParameter(5, "Name", "CustomerRequest");
            content.AddComponentParameter(6, "ChildContent", (RenderFragment)(inner =>
            {
                inner.OpenComponent<InvoiceDisplay>(7);
                inner.AddComponentParameter(8, "CustomerPId", CustomerPId);
                inner.AddComponentParameter(9, "InvoicePId", InvoicePId);
                inner.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
