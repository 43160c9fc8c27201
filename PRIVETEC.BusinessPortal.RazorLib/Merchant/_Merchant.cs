/*
 * Serves /merchant to signed-in users under MerchantLayout and renders only MerchantDisplay.
 * Unlike the terminal pages beneath it, it has no role check and no parameters.
 */
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.RazorLib.Merchant;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant;

[Route("/merchant")]
[Authorize]
[Layout(typeof(MerchantLayout))]
public class _Merchant : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MerchantDisplay>(0);
        builder.CloseComponent();
    }
}
