/*
 * Shows the details of one batch from the merchant reports, after an AuthorizationView check for
 * ViewMerchantReports. It uses MerchantLayout rather than the terminal layout that the customer
 * and invoice pages use.
 */
using System;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.Reports;

[Route("/merchant/reports/batches/{BatchPId:guid}")]
[Authorize]
[Layout(typeof(MerchantLayout))]
public class _BatchesReportDetails : ComponentBase
{
    /// <summary>
    /// The route requires a GUID in this segment, so the router always replaces the null default
    /// before rendering.
    /// </summary>
    [Parameter]
    public Guid? BatchPId { get; set; } = null;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AuthorizationView<AuthRole>>(0);
        builder.AddComponentParameter(1, "Role", AuthRole.ViewMerchantReports);
        builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
        {
            content.OpenComponent<BatchesReportDetailsDisplay>(3);
            content.AddComponentParameter(4, "BatchPId", BatchPId);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
