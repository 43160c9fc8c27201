/*
 * Renders nothing: the BuildRenderTree override is empty, so it adds no frames.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.Shared.RazorLib.Lending;

public class _Imports : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
    }
}
