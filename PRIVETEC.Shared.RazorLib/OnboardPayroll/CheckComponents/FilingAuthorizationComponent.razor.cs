/*
 * Gates the filing authorization step of onboarding behind a signer dialog. When IsThirdParty is
 * false, initialization opens a SignerDialog titled for filing authorization and gives it
 * LoadComponent to call with the chosen signer title. That call runs FilingAuthorization through
 * the interop under the loading overlay and reports an unsuccessful response to OnOnboardFailed.
 * With IsThirdParty true, initialization does nothing beyond the base call, leaving only the empty
 * onboardComponent div and a hidden overlay.
 */
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.RazorLib.OnboardPayroll.Dialogs;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.Users;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.CheckComponents;

public class FilingAuthorizationComponent : ComponentBase
{
    [Inject]
    public CompanyOnboardJsInterop CompanyOnboardJsInterop { get; set; } = null!;
    
    [Inject]
    public IDialogService DialogService { get; set; } = null!;

    [Parameter, EditorRequired]
    public LoggedInUser LoggedInUser { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public Guid? BusinessPId { get; set; }

    [Parameter, EditorRequired]
    public bool IsThirdParty { get; set; } = false;

    [Parameter]
    public Action? OnOnboardFailed { get; set; }
    [Parameter]
    public Action? OnOnboardRetry { get; set; }
    
    private bool LoadOverlay { get; set; }

    protected override async Task OnInitializedAsync()
    {
        if (!IsThirdParty)
        {
            OpenSignerDialog();
        }

        await base.OnInitializedAsync();
    }
    
    /// <summary>
    /// The dialog receives LoggedInUser alongside the continuation. It also receives
    /// OnOnboardFailed as its OnDialogClosed callback, so the parent's failure handler is the one
    /// wired to the dialog's close.
    /// </summary>
    private void OpenSignerDialog()
    {
        var dialogParameters = new DialogParameters<SignerDialog>
        {
            { x => x.Title, "Filing Authorization" },
            { x => x.LoggedInUser, LoggedInUser },
            { x => x.ContinueOnboard, LoadComponent },
            { x => x.OnDialogClosed, OnOnboardFailed }
        };

        DialogService.Show<SignerDialog>(string.Empty, dialogParameters);
    }
    
    /// <summary>
    /// Runs only when the dialog invokes it, never directly from initialization. The overlay is
    /// raised and a render requested before the await, so it stays visible while
    /// FilingAuthorization is pending. After the call, a response with Succeeded false triggers
    /// OnOnboardFailed if it is set, and the overlay is lowered in either case.
    /// </summary>
    private async Task LoadComponent(string signerTitle)
    {
        LoadOverlay = true;
        StateHasChanged();

        var itemResponse = await CompanyOnboardJsInterop.FilingAuthorization(
            BusinessPId,
            signerTitle,
            null);

        if (!itemResponse.Succeeded)
            OnOnboardFailed?.Invoke();

        LoadOverlay = false;
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class=\"flex-grow-1\" id=\"onboardComponent\"></div>\n\n");
        builder.OpenComponent<LoadingOverlay>(1);
        builder.AddComponentParameter(2, "Loading", LoadOverlay);
        builder.CloseComponent();
    }
}
