/*
 * When the component first initializes and the selected business has a non-blank CheckCompanyId,
 * it shows a loading overlay while CompanyOnboardJsInterop starts the workers' comp integration,
 * then hides the overlay. For any other business, nothing happens.
 */
using PRIVETEC.Shared.RazorLib.JsInterop;

namespace PRIVETEC.Shared.RazorLib.WorkersComp;

using global::System.Threading.Tasks;
using global::System.Linq.Expressions;
using global::Microsoft.AspNetCore.Components;
using global::Microsoft.AspNetCore.Components.Web;
using global::Microsoft.AspNetCore.Components.Rendering;
using global::Microsoft.AspNetCore.Components.Web.Virtualization;
using global::Microsoft.AspNetCore.Components.Routing;
using global::Microsoft.JSInterop;
using global::MudBlazor;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.RazorLib.Shared.Components;

public partial class WorkersCompDisplay : ComponentBase
{
    [Inject] private IState<BusinessState> BusinessState { get; set; } = null!;
    
    [Inject] private CompanyOnboardJsInterop CompanyOnboardJsInterop { get; set; } = null!;

    private bool LoadOverlay { get; set; } = false;

    protected override async Task OnInitializedAsync()
    {
        // A null SelectedBusiness or a blank CheckCompanyId skips the whole call, and LoadOverlay
        // stays false.
        if (!string.IsNullOrWhiteSpace(BusinessState.Value.SelectedBusiness?.CheckCompanyId))
        {
            LoadOverlay = true;
            // Forces a render so the overlay shows while the interop call is awaited.
            StateHasChanged();
            
            await CompanyOnboardJsInterop.WorkersCompIntegration(
                BusinessState.Value.SelectedBusiness?.PublicId,
                null
            );
            
            // This line is reached only if the interop call completes without throwing.
            LoadOverlay = false;
            StateHasChanged();
        }
    }
}
