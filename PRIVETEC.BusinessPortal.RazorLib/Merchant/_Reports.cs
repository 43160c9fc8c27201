/*
 * Serves /merchant/reports to signed-in users under MerchantLayout and renders ReportsDisplay. No
 * AuthorizationView wraps it, unlike the batch details page, which checks ViewMerchantReports.
 */
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.RazorLib.Merchant;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant;

[Route("/merchant/reports")]
[Authorize]
[Layout(typeof(MerchantLayout))]
public class _Reports : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ReportsDisplay>(0);
        builder.CloseComponent();
    }
}
