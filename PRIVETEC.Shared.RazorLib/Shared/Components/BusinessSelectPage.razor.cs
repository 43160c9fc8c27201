/*
 * Fluxor-aware page component, generic over any BusinessSelector subtype, whose only parameter is
 * an optional asynchronous callback.
 */
using PRIVETEC.Shared.Client.Store.Selectors;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Shared.Components;

public partial class BusinessSelectPage<TSelector> : FluxorComponent where TSelector : BusinessSelector
{
    [Parameter]
    public Func<Task>? BusinessSelectedCallback { get; set; }
}
