/*
 * Shows a headerless MudBlazor dialog that asks a JavaScript interop service to self-onboard the
 * selected business, using the logged-in user's title. GetOnboardLink shows an overlay around the
 * awaited call and closes the dialog only when the response reports success; otherwise the dialog
 * stays open.
 */
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase;
using PRIVETEC.Shared.DTOs.Check.Onboard;
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.Users;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Company.Dialogs;

public partial class CompanyOnboardDialog : FluxorComponent
{
    [Inject]
    public CompanyOnboardJsInterop CompanyOnboardJsInterop { get; set; } = null!;
    [Inject]
    public IState<LoggedInUserState> LoggedInUserState { get; set; } = null!;
    [Inject]
    public IState<BusinessState> BusinessState { get; set; } = null!;

    [CascadingParameter]
    private MudDialogInstance MudDialog { get; set; } = null!;

    /// <summary>
    /// Read from the current state on each access; the ! only silences the nullable warning.
    /// </summary>
    private LoggedInUser LoggedInUser => LoggedInUserState.Value.LoggedInUser!;
    
    private bool LoadOverlay { get; set; }


    protected override void OnInitialized()
    {
        // Set during initialization so the dialog is already headerless when it first renders.
        MudDialog.SetOptions(new DialogOptions { NoHeader = true });
        base.OnInitialized();
    }
    
    private async Task GetOnboardLink()
    {
        LoadOverlay = true;
        // Re-renders now so the overlay shows while the interop call is awaited.
        StateHasChanged();

        var onboardResponse = await CompanyOnboardJsInterop.SelfOnboardCompany(
            BusinessState.Value.SelectedBusiness?.PublicId, LoggedInUser.Title, null);

        LoadOverlay = false;
        StateHasChanged();

        if (onboardResponse.Succeeded)
        {
            MudDialog.Close();
        }
    }
}
