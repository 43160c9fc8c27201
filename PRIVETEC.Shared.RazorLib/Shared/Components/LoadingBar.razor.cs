/*
 * Component whose only input is a required boolean loading flag.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Shared.Components;

public partial class LoadingBar : ComponentBase
{
    [Parameter]
    [EditorRequired]
    public bool Loading { get; set; }
}
