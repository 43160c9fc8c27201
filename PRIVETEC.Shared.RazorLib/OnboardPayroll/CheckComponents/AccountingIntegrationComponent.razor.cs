/*
 * Shows a loading overlay while one AccountingIntegration interop call runs for the business in
 * BusinessPId, next to an empty div with the id onboardComponent. The call is made once, during
 * initialization, with null as its second argument, and its result is not read.
 */
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.CheckComponents;

public class AccountingIntegrationComponent : FluxorComponent
{
    [Inject]
    public CompanyOnboardJsInterop CompanyOnboardJsInterop { get; set; } = null!;

    [Parameter, EditorRequired]
    public Guid? BusinessPId { get; set; }

    private bool LoadOverlay { get; set; }

    /// <summary>
    /// The flag is raised and a render requested before the await, so the overlay shows while the
    /// interop call is pending. The second StateHasChanged hides it once the call returns.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        LoadOverlay = true;
        StateHasChanged();

        await CompanyOnboardJsInterop.AccountingIntegration(
            BusinessPId,
            null);

        LoadOverlay = false;
        StateHasChanged();

        await base.OnInitializedAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class=\"flex-grow-1\" id=\"onboardComponent\"></div>\n\n");
        builder.OpenComponent<LoadingOverlay>(1);
        builder.AddComponentParameter(2, "Loading", LoadOverlay);
        builder.CloseComponent();
    }
}
