/*
 * Authenticated /lending page that renders LendingDisplay inside MainLayout, with no role check of
 * its own beyond the Authorize attribute.
 */
using Microsoft.AspNetCore.Components;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.RazorLib.Lending;

namespace PRIVETEC.BusinessPortal.RazorLib.Lending;

[Authorize]
[Layout(typeof(MainLayout))]
[Route("/lending")]
public class _Lending : ComponentBase
{

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<LendingDisplay>(0);
        __builder.CloseComponent();
    }
}
