using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Enums;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant.Invoices;

public partial class _EditDrawer : FluxorComponent
{
}
