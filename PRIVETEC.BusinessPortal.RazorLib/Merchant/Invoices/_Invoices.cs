/*
 * Lists invoices behind the ViewInvoice role, either for the whole merchant at /merchant/invoices
 * or for one customer at /merchant/customers/{id}/invoices. InvoicesDisplay receives only the
 * optional customer id.
 */
using System;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Merchant.Invoices;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.Invoices;

[Route("/merchant/invoices")]
[Route("/merchant/customers/{CustomerPId:guid}/invoices")]
[Authorize]
[Layout(typeof(MerchantTerminalLayout))]
public class _Invoices : ComponentBase
{
    [Parameter] 
    public Guid? CustomerPId { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AuthorizationView<AuthRole>>(0);
        builder.AddComponentParameter(1, "Role", AuthRole.ViewInvoice);
        builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
        {
            content.OpenComponent<InvoicesDisplay>(3);
            // Null on /merchant/invoices and the route GUID on the customer route, so the same
            // display serves both lists.
            content.AddComponentParameter(4, "CustomerPId", CustomerPId);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
