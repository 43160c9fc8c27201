/*
 * Shows the merchant-wide installment plans list at /merchant/installments.
 * InstallmentPaymentsDisplay is wrapped in an AuthorizationView for the ViewInstallment role and
 * uses the terminal layout.
 */
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Merchant.Recurring;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.Recurring;

/// <summary>
/// Installment plans page, shown only to users with the ViewInstallment role.
/// </summary>
[Route("/merchant/installments")]
[Authorize]
[Layout(typeof(MerchantTerminalLayout))]
public class _InstallmentPayments : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AuthorizationView<AuthRole>>(0);
        builder.AddComponentParameter(1, "Role", AuthRole.ViewInstallment);
        builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
        {
            content.OpenComponent<InstallmentPaymentsDisplay>(3);
            // Fixed at false because this route carries no customer id, unlike the customer-scoped
            // pages, which derive CustomerRequest from a route value.
            content.AddComponentParameter(4, "CustomerRequest", false);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
