using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Merchant.Analytics;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.Analytics;

/// <summary>
/// Page for merchant analytics, wrapped in the main layout. The display renders only when the user
/// holds the ViewMerchantAnalytics role.
/// </summary>
[Authorize]
[Layout(typeof(MainLayout))]
[Route("/merchant/analytics")]
public class _Analytics : ComponentBase
{
    /// <summary>
    /// The sequence numbers passed to the builder must stay fixed per call site so that the diff
    /// between renders matches frames correctly.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<AuthorizationView<AuthRole>>(0);
        __builder.AddComponentParameter(1, "Role", AuthRole.ViewMerchantAnalytics);
        __builder.AddAttribute(2, "AuthorizedContent", (RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<MerchantAnalyticsDisplay>(3);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}
