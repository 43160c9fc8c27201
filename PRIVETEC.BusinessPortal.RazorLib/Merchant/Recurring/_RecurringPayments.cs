/*
 * Maps /merchant/subscriptions to a role-gated list with no route parameters, so the page renders
 * the same tree every time and keeps no state of its own.
 */
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Merchant.Recurring;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.Recurring;

/// <summary>
/// Subscriptions page, backed by RecurringPaymentsDisplay and shown only to users with the
/// ViewRecurring role.
/// </summary>
[Route("/merchant/subscriptions")]
[Authorize]
[Layout(typeof(MerchantTerminalLayout))]
public class _RecurringPayments : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AuthorizationView<AuthRole>>(0);
        builder.AddComponentParameter(1, "Role", AuthRole.ViewRecurring);
        builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
        {
            content.OpenComponent<RecurringPaymentsDisplay>(3);
            // Passed as a plain parameter rather than cascaded as on the invoice page. It is fixed
            // at false because the route has no customer id to scope the list to.
            content.AddComponentParameter(4, "CustomerRequest", false);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
