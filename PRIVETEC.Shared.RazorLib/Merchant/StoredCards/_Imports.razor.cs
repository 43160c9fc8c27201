/*
 * The global using directives here apply to every file in the project. They let the stored-card
 * components use Fluxor, MudBlazor, the client stores and their actions, the shared models and the
 * shared controls without declaring their own imports. The accompanying _Imports component has no
 * content.
 */
global using Fluxor;
global using Fluxor.Blazor.Web.Components;
global using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
global using MudBlazor;
global using Microsoft.AspNetCore.Components.Authorization;
global using PRIVETEC.Shared.Client.Handlers;
global using PRIVETEC.Shared.Client;
global using PRIVETEC.Shared.Merchant.StoredCards;
global using PRIVETEC.Shared.Client.Store.Store.Merchant.StoredCardCase;
global using PRIVETEC.Shared.Client.Merchant.StoredCards;
global using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.StoredCards;
global using PRIVETEC.Shared.Client.Store.Store.Merchant.StoredCardCase.Actions;
global using PRIVETEC.Shared.Merchant.Merchants;
global using PRIVETEC.Shared.Merchant.Customers;
global using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
global using PRIVETEC.Shared.RazorLib.Controls;
global using PRIVETEC.Shared.Extensions;
global using PRIVETEC.Shared.Enums;
global using PRIVETEC.Shared.Models;
global using PRIVETEC.Shared.RazorLib.Merchant.StoredCards.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.Shared.RazorLib.Merchant.StoredCards
{
    /// <summary>
    /// BuildRenderTree is empty, so this component adds nothing to the render tree wherever it is
    /// used.
    /// </summary>
    public class _Imports : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
        }
    }
}
