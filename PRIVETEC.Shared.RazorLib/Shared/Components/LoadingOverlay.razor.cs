/*
 * Component with one optional loading flag, false unless the caller sets it.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Shared.Components;

public partial class LoadingOverlay : ComponentBase
{
    [Parameter]
    public bool Loading { get; set; }
}
