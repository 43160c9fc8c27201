/*
 * Serves /merchant/customers in the terminal layout by placing CustomersDisplay inside an
 * AuthorizationView set to the ViewCustomer role, handed over as its AuthorizedContent fragment;
 * no route value or parameter reaches the list.
 */
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Merchant.Customers;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.Customers;

/// <summary>
/// Customer list page, shown only to users with the ViewCustomer role.
/// </summary>
[Route("/merchant/customers")]
[Authorize]
[Layout(typeof(MerchantTerminalLayout))]
public class _Customers : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AuthorizationView<AuthRole>>(0);
        builder.AddComponentParameter(1, "Role", AuthRole.ViewCustomer);
        // The lambda is cast to RenderFragment because AddComponentParameter takes an object and
        // cannot infer a delegate type from a bare lambda.
        builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
        {
            content.OpenComponent<CustomersDisplay>(3);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
