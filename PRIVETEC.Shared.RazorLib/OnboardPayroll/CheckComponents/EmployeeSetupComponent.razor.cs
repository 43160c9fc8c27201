using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.CheckComponents;

/// <summary>
/// Loads the employee setup form for BusinessPId when it initializes, with no signer step.
/// </summary>
public class EmployeeSetupComponent : FluxorComponent
{
    [Inject]
    public CompanyOnboardJsInterop CompanyOnboardJsInterop { get; set; } = null!;

    [Parameter, EditorRequired]
    public Guid? BusinessPId { get; set; }

    private bool LoadOverlay { get; set; }

    protected override async Task OnInitializedAsync()
    {
        // The overlay is shown before the call is awaited and hidden once it returns.
        LoadOverlay = true;
        StateHasChanged();

        // The returned result is ignored, so a failed load is not reported here.
        await CompanyOnboardJsInterop.EmployeeSetup(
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
