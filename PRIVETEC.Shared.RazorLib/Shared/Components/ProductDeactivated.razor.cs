/*
 * Awaits the white-label branding config call on initialization, setting Loading meanwhile.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Shared.Components;

public partial class ProductDeactivated : ComponentBase
{
    [Inject] private BrandingConfig BrandingConfig { get; set; }

    private bool Loading { get; set; }

    protected override async Task OnInitializedAsync()
    {
        Loading = true;
        await BrandingConfig.GetWhitelabelConfig();
        // Not reached if the call throws, so Loading then stays true.
        Loading = false;
    }

}
