/*
 * Takes child content and a loading flag from its caller.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Shared.Components;

public partial class LoadableComponent : ComponentBase
{
    /// <summary>
    /// EditorRequired only warns at build time; nothing checks it at runtime.
    /// </summary>
    [Parameter]
    [EditorRequired]
    public RenderFragment ChildContent { get; set; }

    [Parameter]
    [EditorRequired]
    public bool LoadingData { get; set; }
}
