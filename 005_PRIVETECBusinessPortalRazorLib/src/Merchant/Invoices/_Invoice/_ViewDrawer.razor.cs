using DrawerState = PRIVETEC.Shared.Store.Store.Invoice.DrawerCase.DrawerState;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Store.Store.CatalogItem;
using PRIVETEC.Shared.Store.Store.Invoice;
using PRIVETEC.Shared.Store.Store.Garridex.Enums;
using PRIVETEC.Shared.RazorLib.Checkout;
using PRIVETEC.Shared.Store.Store.Invoice.ViewKindCase.Actions;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.Invoices._Invoice;

public partial class _ViewDrawer : FluxorComponent
{
}
