/*
 * Fetches the whitelabel branding configuration once when the component initializes, setting
 * Loading for the duration of the awaited request.
 */
using PRIVETEC.Shared.RazorLib;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.Client.Shared.Components
{
    public partial class ProductDeactivated : ComponentBase
    {
        [Inject]
        private BrandingConfig BrandingConfig { get; set; }
        private bool Loading { get; set; } = false;

        protected override async Task OnInitializedAsync()
        {
            Loading = true;

            await BrandingConfig.GetWhitelabelConfig();

            // Runs only after the await completes; if the fetch throws, this line is skipped and
            // Loading stays true.
            Loading = false;
        }
    }
}
