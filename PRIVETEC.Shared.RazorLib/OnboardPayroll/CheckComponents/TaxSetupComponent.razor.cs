/*
 * Drives the employer tax setup step, taking one of two paths depending on IsThirdParty. A third
 * party skips the signer dialog and goes straight to the TaxSetup interop call with a null signer
 * title during initialization. Anyone else gets a SignerDialog whose continuation calls the same
 * method with the chosen title. Either way, the call runs under the loading overlay, and an
 * unsuccessful response is reported through OnOnboardFailed.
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

public class TaxSetupComponent : ComponentBase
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
        // The two checks are mutually exclusive, so exactly one path runs. The third-party call is
        // awaited here, so initialization finishes only after TaxSetup returns. The dialog path
        // returns right after showing the dialog.
        if (IsThirdParty)
        {
            await LoadComponent();
        }
        
        if (!IsThirdParty)
        {
            OpenSignerDialog();
        }

        await base.OnInitializedAsync();
    }

    private void OpenSignerDialog()
    {
        var dialogParameters = new DialogParameters<SignerDialog>
        {
            { x => x.Title, "Employer Tax Setup" },
            { x => x.LoggedInUser, LoggedInUser },
            { x => x.ContinueOnboard, LoadComponent },
            { x => x.OnDialogClosed, OnOnboardFailed }
        };

        DialogService.Show<SignerDialog>(string.Empty, dialogParameters);
    }
    
    /// <summary>
    /// The optional parameter lets one method serve both as the dialog's string continuation and as
    /// the argument-less third-party call, where signerTitle stays null. A response with Succeeded
    /// false invokes OnOnboardFailed when set, and the overlay is cleared afterwards regardless.
    /// </summary>
    private async Task LoadComponent(string? signerTitle = null)
    {
        LoadOverlay = true;
        StateHasChanged();

        var itemResponse = await CompanyOnboardJsInterop.TaxSetup(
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
