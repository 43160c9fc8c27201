/*
 * Renders nothing itself, since BuildRenderTree is not overridden; only MerchantLayout shows.
 */
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.RazorLib.Merchant;

[Route("/merchant/onboard")]
[Authorize]
[Layout(typeof(MerchantLayout))]
public class _Onboard : ComponentBase
{
}
