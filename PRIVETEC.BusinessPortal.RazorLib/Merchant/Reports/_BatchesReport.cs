/*
 * Serves /merchant/reports/batches in the merchant layout, rendering BatchesReportDisplay with no
 * parameters as the AuthorizedContent of an AuthorizationView set to ViewMerchantReports.
 */
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.Reports;

/// <summary>
/// Batch list report, gated by the ViewMerchantReports role.
/// </summary>
[Route("/merchant/reports/batches")]
[Authorize]
[Layout(typeof(MerchantLayout))]
public class _BatchesReport : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers 0 to 3 stay fixed literals because the renderer matches frames between
        // renders by them; numbers computed at run time would defeat that diffing.
        builder.OpenComponent<AuthorizationView<AuthRole>>(0);
        builder.AddComponentParameter(1, "Role", AuthRole.ViewMerchantReports);
        builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
        {
            content.OpenComponent<BatchesReportDisplay>(3);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
