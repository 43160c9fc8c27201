/*
 * Component taking a required object name and optional child content from its caller.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Shared.Components;

public partial class ObjectNotFound : ComponentBase
{
    [Parameter]
    [EditorRequired]
    public string ObjectName { get; set; }

    [Parameter]
    public RenderFragment ChildContent { get; set; }
}
