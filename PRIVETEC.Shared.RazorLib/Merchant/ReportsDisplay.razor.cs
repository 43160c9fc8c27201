/*
 * Renders the merchant reports page. The whole content goes to AuthorizationView as
 * AuthorizedContent, keyed by the ViewMerchantReports role. That content is an elevated paper
 * holding a tab set whose only tab, All Reports, contains the reports table. The component keeps
 * no state; everything is built in BuildRenderTree.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Merchant.Reports;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant;

public class ReportsDisplay : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AuthorizationView<AuthRole>>(0);
        builder.AddComponentParameter(1, "Role", AuthRole.ViewMerchantReports);
        // Passed as a render fragment rather than rendered directly, so AuthorizationView controls
        // whether the paper, tabs and ReportsTable are produced at all.
        builder.AddAttribute(2, "AuthorizedContent", (RenderFragment)(view =>
        {
            view.OpenComponent<MudPaper>(3);
            view.AddComponentParameter(4, "Elevation", 8);
            view.AddAttribute(5, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudTabs>(6);
                paper.AddAttribute(7, "ChildContent", (RenderFragment)(tabs =>
                {
                    tabs.OpenComponent<MudTabPanel>(8);
                    tabs.AddComponentParameter(9, "Text", "All Reports");
                    tabs.AddAttribute(10, "ChildContent", (RenderFragment)(panel =>
                    {
                        panel.OpenComponent<ReportsTable>(11);
                        panel.CloseComponent();
                    }));
                    tabs.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            view.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
