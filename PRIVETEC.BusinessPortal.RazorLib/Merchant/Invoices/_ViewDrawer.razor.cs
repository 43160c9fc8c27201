using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.Invoices;

public partial class _ViewDrawer : FluxorComponent
{
}
