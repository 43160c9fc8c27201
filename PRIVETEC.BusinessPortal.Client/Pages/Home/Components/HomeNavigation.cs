namespace PRIVETEC.BusinessPortal.Client.Pages.Home.Components;

using PRIVETEC.Shared.Client.Navigation;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using MudBlazor;

/// <summary>
/// Row of home-page tiles, one HomeNavigationButton per area of the portal. The render tree is
/// built by hand, so each call below must keep its fixed sequence number.
/// </summary>
public class HomeNavigation : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-wrap justify-center gap-8");

        RenderButton(builder, 2, PayrollRoutes.Home, Icons.Material.Filled.Payments, "Run payroll and manage workers");
        RenderButton(builder, 3, MerchantRoutes.Home, Icons.Material.Filled.Storefront, "Take payments and manage customers");
        RenderButton(builder, 4, BillingRoutes.Statements, Icons.Material.Filled.Receipt, "View billing statements and bank accounts");
        RenderButton(builder, 5, AdminRoutes.Home, Icons.Material.Filled.AdminPanelSettings, "Manage the business and its users");
        RenderButton(builder, 6, GeneralRoutes.Account, Icons.Material.Filled.AccountCircle, "Manage your account");

        builder.CloseElement();
    }

    private static void RenderButton(RenderTreeBuilder builder, int sequence, UrlRoute route, string icon, string tooltip)
    {
        // Region keeps each tile's inner sequence numbers separate, since every call reuses 0 to 4.
        builder.OpenRegion(sequence);
        builder.OpenComponent<HomeNavigationButton>(0);
        builder.AddComponentParameter(1, nameof(HomeNavigationButton.Route), route);
        builder.AddComponentParameter(2, nameof(HomeNavigationButton.Icon), icon);
        builder.AddComponentParameter(3, nameof(HomeNavigationButton.Tooltip), tooltip);
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
