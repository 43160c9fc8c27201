/*
 * Edit drawer for the business currently selected in the Fluxor BusinessState. Opening the drawer
 * builds an UpdateBusinessRequest from that business, and the drawer counts as open exactly while
 * that request exists. Update sends the request through BusinessCommands, shows a loading overlay
 * during the call, and closes the drawer only when the call succeeds.
 */
using PRIVETEC.BusinessPortal.Client.Shared.Components;
using PRIVETEC.BusinessPortal.Client.Shared.Drawers;
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.Shared.Business;
using PRIVETEC.Shared.Client.Store.Commands.Business;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.Client.Pages.Admin.Drawers.Business;

public partial class EditBusinessDrawer : SessionStateComponent
{
    [Inject] public BusinessCommands BusinessCommands { get; set; } = null!;
    [Inject] public IState<BusinessState> BusinessState { get; set; } = null!;

    public BusinessModel? Business => BusinessState.Value.SelectedBusiness;
    public UpdateBusinessRequest? BusinessRequest { get; set; }
    
    public bool LoadOverlay { get; set; }
    
    public bool IsOpen
    {
        get => BusinessRequest is not null;
        // Setting true builds a fresh request from the current Business on every open, so unsaved
        // edits from an earlier open are dropped; setting false discards the request.
        set => BusinessRequest = value ? new UpdateBusinessRequest(Business) : null;
    }
    
    public void OpenDrawer()
    {
        IsOpen = true;
        StateHasChanged();
    }

    public async Task Update()
    {
        LoadOverlay = true;
        // Rendering before the await lets the overlay show while the call runs.
        StateHasChanged();
        
        // On failure the request is kept, so the drawer stays open with the entered values for
        // another try.
        if ((await BusinessCommands.Update(BusinessRequest, true, true)).Succeeded)
            IsOpen = false;
        
        LoadOverlay = false;
        StateHasChanged();
    }
}
