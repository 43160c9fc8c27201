/*
 * Lets the user onboard a contractor in one of two ways: ask the server-side commands to send an
 * onboard link, or start self-onboarding through JavaScript interop. Both actions follow the same
 * pattern. They raise the overlay flag, await the call, lower the flag, and close the cascaded
 * dialog only when the result reports success.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Check.Onboard;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.JsInterop;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Contractor.Dialogs;

public partial class ContractorOnboardDialog : ComponentBase
{
    [Inject]
    public ContractorOnboardJsInterop ContractorOnboardJsInterop { get; set; } = null!;
    
    [Inject]
    public ContractorOnboardCommands ContractorOnboardCommands { get; set; } = null!;

    [CascadingParameter]
    private MudBlazor.MudDialogInstance MudDialog { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public ContractorDto Contractor { get; set; } = null!;
    public bool LoadOverlay { get; set; }

    protected override void OnInitialized()
    {
        // OnInitialized runs before the first render, so the dialog never appears with its header.
        SetMudDialogOptions();
        
        base.OnInitialized();
    }

    private void SetMudDialogOptions()
    {
        MudDialog.SetOptions(new DialogOptions { NoHeader = true });
    }

    private async Task SendOnboardLink()
    {
        // The flag stays raised across the await, so any render during the call sees the overlay.
        LoadOverlay = true;
        var result = await ContractorOnboardCommands.SendOnboardLink(Contractor.PublicId, true);
        LoadOverlay = false;
        // On failure the dialog stays open, so the user can retry or try the other option.
        if (result.Succeeded)
            MudDialog.Close();
    }

    public async Task GetOnboardLink()
    {
        LoadOverlay = true;
        // This path hands over the whole DTO, while SendOnboardLink passes only its PublicId.
        var result = await ContractorOnboardJsInterop.SelfOnboardContractor(Contractor);
        LoadOverlay = false;
        if (result.Succeeded)
            MudDialog.Close();
    }
}
