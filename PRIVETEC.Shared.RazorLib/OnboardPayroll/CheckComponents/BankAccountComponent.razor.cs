/*
 * Runs the bank account step of onboarding behind a signer dialog. On initialization a
 * SignerDialog is shown only when IsThirdParty is false, and LoadComponent is handed to it as the
 * continuation. When the dialog invokes that continuation with a signer title, the
 * BankAccountSetup interop call runs under the loading overlay, and a failed response is reported
 * through OnOnboardFailed. With IsThirdParty true, no dialog opens and no call is made, so only
 * the empty onboardComponent div and a hidden overlay render.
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

public class BankAccountComponent : ComponentBase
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
    /// OnOnboardFailed is also given to the dialog as its OnDialogClosed, so the dialog receives
    /// the parent's failure handler as its close callback. The title string is the only thing that
    /// differs between this component and the other signer-gated steps.
    /// </summary>
    private void OpenSignerDialog()
    {
        var dialogParameters = new DialogParameters<SignerDialog>
        {
            { x => x.Title, "Bank Account Setup" },
            { x => x.LoggedInUser, LoggedInUser },
            { x => x.ContinueOnboard, LoadComponent },
            { x => x.OnDialogClosed, OnOnboardFailed }
        };

        DialogService.Show<SignerDialog>(string.Empty, dialogParameters);
    }
    
    private async Task LoadComponent(string signerTitle)
    {
        LoadOverlay = true;
        StateHasChanged();

        // BusinessPId is passed through even when it is null. If Succeeded is false,
        // OnOnboardFailed runs when the parent set it. The overlay is cleared afterwards in both
        // cases.
        var itemResponse = await CompanyOnboardJsInterop.BankAccountSetup(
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
