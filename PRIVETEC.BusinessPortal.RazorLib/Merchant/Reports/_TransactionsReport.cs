/*
 * Serves /merchant/reports/transactions in the merchant layout, rendering
 * TransactionsReportDisplay without parameters as the AuthorizedContent of an AuthorizationView
 * set to ViewMerchantReports.
 */
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.Reports;

/// <summary>
/// Transaction report page; it is gated by the ViewMerchantReports role, the same role as the batch pages.
/// </summary>
[Route("/merchant/reports/transactions")]
[Authorize]
[Layout(typeof(MerchantLayout))]
public class _TransactionsReport : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AuthorizationView<AuthRole>>(0);
        builder.AddComponentParameter(1, "Role", AuthRole.ViewMerchantReports);
        builder.AddComponentParameter(2, "AuthorizedContent", (RenderFragment)(content =>
        {
            // The fragment runs later, when AuthorizationView renders it, so sequence 3 numbers
            // frames in that component's tree and the outer CloseComponent below does not wait for
            // it.
            content.OpenComponent<TransactionsReportDisplay>(3);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
