/*
 * Maps the customer detail URL to CustomerDisplay, rendered inside an AuthorizationView that
 * checks the ViewCustomer role. The page keeps no state. It forwards the route GUID and a fixed
 * set of AuthRole values, one per action or section, so CustomerDisplay can check each one itself.
 * A URL whose last segment is not a GUID never reaches this page.
 */
using System;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Merchant.Customers;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.Customers;

/// <summary>
/// Customer detail page, gated by ViewCustomer; actions inside it need their own roles.
/// </summary>
[Route("/merchant/customers/{CustomerPId:guid}")]
[Authorize]
[Layout(typeof(MerchantTerminalLayout))]
public class _Customer : ComponentBase
{
    /// <summary>
    /// Gets or sets the customer identifier parameter.
    /// </summary>
    [Parameter]
    public Guid CustomerPId { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AuthorizationView<AuthRole>>(0);
        builder.AddComponentParameter(1, "Role", AuthRole.ViewCustomer);
        builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
        {
            content.OpenComponent<CustomerDisplay<AuthRole>>(3);
            content.AddComponentParameter(4, "CustomerPId", (Guid?)CustomerPId);
            // The roles go in as parameters to CustomerDisplay, which is generic over AuthRole, so
            // changing the role an action needs means changing the value here.
            content.AddComponentParameter(5, "UpdateCustomerRole", AuthRole.UpdateCustomer);
            content.AddComponentParameter(6, "ViewTransactionRole", AuthRole.ViewTransaction);
            content.AddComponentParameter(7, "ViewInvoiceRole", AuthRole.ViewInvoice);
            content.AddComponentParameter(8, "ViewRecurringRole", AuthRole.ViewRecurring);
            content.AddComponentParameter(9, "ViewInstallmentRole", AuthRole.ViewInstallment);
            content.AddComponentParameter(10, "ViewStoredCardRole", AuthRole.ViewStoredCard);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
