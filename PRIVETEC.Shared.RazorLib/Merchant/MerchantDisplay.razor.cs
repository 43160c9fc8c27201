/*
 * Renders the merchant dashboard as a hand-built render tree. A grid holds a menu of tile buttons
 * in one half and an overview card panel in the other, with a full-width paper holding the
 * transactions table below them, and a sale request drawer sits outside the grid. The selected
 * terminal is read from the injected Fluxor state on each render. When no terminal is selected,
 * the new-transaction tile and five of the route tiles are disabled with a shared reason. The
 * new-transaction tile opens the drawer through a component reference captured during rendering.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.RazorLib.Merchant.Transactions.Components;
using PRIVETEC.Shared.RazorLib.Merchant.Transactions.Tables;
using PRIVETEC.Shared.RazorLib.Shared.MenuArea;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Merchant.Merchants;
using Fluxor;

namespace PRIVETEC.Shared.RazorLib.Merchant;

public class MerchantDisplay : ComponentBase
{
    [Inject]
    private IState<MerchantTerminalState> MerchantTerminalState { get; set; } = null!;

    /// <summary>
    /// Assigned by the reference capture at the end of BuildRenderTree. It is null until the drawer
    /// has rendered once, so StartTransaction depends on that first render having completed.
    /// </summary>
    private SaleRequestDrawer _saleRequestDrawer = null!;

    /// <summary>
    /// Has only a getter initialised to false, so the value cascaded to TransactionsTable under the
    /// name CustomerRequest is always false from this component.
    /// </summary>
    public bool CustomerRequest { get; } = false;
    /// <summary>
    /// Read from the store on every access, so each render reflects the current selection.
    /// TerminalNotSelected is true exactly when this is null.
    /// </summary>
    MerchantTerminal Terminal => MerchantTerminalState.Value.SelectedMerchantTerminal;
    bool TerminalNotSelected => Terminal is null;

    /// <summary>
    /// One shared text used as DisabledReason by the new-transaction tile and by every tile added
    /// with requiresTerminal set to true.
    /// </summary>
    private string _disabledMessage = "No virtual terminals available";

    /// <summary>
    /// Called through the OnClick action of the first tile. That tile is disabled while no terminal
    /// is selected.
    /// </summary>
    private void StartTransaction()
    {
        _saleRequestDrawer.OpenDrawer();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(2);
            grid.AddComponentParameter(3, "md", 6);
            grid.AddComponentParameter(4, "xs", 12);
            grid.AddAttribute(5, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MenuArea>(6);
                item.AddAttribute(7, "ChildContent", (RenderFragment)(menu =>
                {
                    menu.OpenComponent<TileButton>(8);
                    menu.AddComponentParameter(9, "StartIcon",
                        "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 17.27 18.18 21l-1.64-7.03L22 9.24l-7.19-.61L12 2 9.19 8.63 2 9.24l5.46 4.73L5.82 21z\"/>");
                    menu.AddComponentParameter(10, "DisabledReason", _disabledMessage);
                    menu.AddComponentParameter(11, "Disabled", TerminalNotSelected);
                    menu.AddComponentParameter(12, "OnClick", new Action(StartTransaction));
                    menu.AddAttribute(13, "ChildContent", (RenderFragment)(tile =>
                        tile.AddMarkupContent(14, "Start New Transaction")));
                    menu.CloseComponent();

                    // Each call gets its own base sequence number. Because AddTileButton wraps its
                    // frames in a region, its inner numbers 0 to 5 restart on every call, so the
                    // bases only need to be distinct and rising. Customers through Installments
                    // pass true and are disabled without a terminal, while Analytics and Reports
                    // pass false and stay enabled.
                    AddTileButton(menu, 16, MerchantRoutes.Customers.Url, MerchantRoutes.Customers.Title, true);
                    AddTileButton(menu, 23, MerchantRoutes.StoredCards.Url, MerchantRoutes.StoredCards.Title, true);
                    AddTileButton(menu, 30, MerchantRoutes.Invoices.Url, MerchantRoutes.Invoices.Title, true);
                    AddTileButton(menu, 37, MerchantRoutes.Subscriptions.Url, MerchantRoutes.Subscriptions.Title, true);
                    AddTileButton(menu, 44, MerchantRoutes.Installments.Url, MerchantRoutes.Installments.Title, true);
                    AddTileButton(menu, 51, MerchantRoutes.Analytics.Url, MerchantRoutes.Analytics.Title, false);
                    AddTileButton(menu, 56, MerchantRoutes.Reports.Url, MerchantRoutes.Reports.Title, false);
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(61);
            grid.AddComponentParameter(62, "md", 6);
            grid.AddComponentParameter(63, "xs", 12);
            grid.AddAttribute(64, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<OverviewDataCards>(65);
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(67);
            grid.AddComponentParameter(68, "xs", 12);
            grid.AddAttribute(69, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudPaper>(70);
                item.AddComponentParameter(71, "Elevation", 8);
                item.AddAttribute(72, "ChildContent", (RenderFragment)(paper =>
                {
                    // The cascade is named, so only a parameter asking for the name
                    // CustomerRequest receives this bool, not every cascading bool in
                    // TransactionsTable.
                    paper.OpenComponent<CascadingValue<bool>>(73);
                    paper.AddComponentParameter(74, "Name", "CustomerRequest");
                    paper.AddComponentParameter(75, "Value", CustomerRequest);
                    paper.AddAttribute(76, "ChildContent", (RenderFragment)(cascade =>
                    {
                        cascade.OpenComponent<TransactionsTable>(77);
                        cascade.CloseComponent();
                    }));
                    paper.CloseComponent();
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();

        // Rendered as a sibling after the grid, so it is always present regardless of terminal
        // selection. The capture stores the instance that StartTransaction later opens.
        builder.OpenComponent<SaleRequestDrawer>(79);
        builder.AddComponentReferenceCapture(80, value => _saleRequestDrawer = (SaleRequestDrawer)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits one TileButton linking to link, with title as its text. When requiresTerminal is
    /// false, Disabled and DisabledReason are not passed at all, leaving TileButton's own defaults
    /// in place.
    /// </summary>
    private void AddTileButton(RenderTreeBuilder builder, int sequence, string link, string title, bool requiresTerminal)
    {
        // The region gives the inner frames their own sequence scope, which lets the fixed numbers
        // 0 to 5 be reused safely across several calls inside one parent.
        builder.OpenRegion(sequence);
        builder.OpenComponent<TileButton>(0);
        builder.AddComponentParameter(1, "Link", link);
        if (requiresTerminal)
        {
            builder.AddComponentParameter(2, "DisabledReason", _disabledMessage);
            builder.AddComponentParameter(3, "Disabled", TerminalNotSelected);
        }
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(tile => tile.AddContent(5, title)));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
