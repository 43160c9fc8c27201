/*
 * Drawer for creating a workplace. OpenDrawer first loads the timekeeping settings if they are
 * missing, then builds a new draft WorkplaceDto from those settings and the selected business, and
 * re-renders. Whether the drawer is open depends only on whether that draft exists. Add sends the
 * draft through WorkplaceCommands and shows an overlay while it waits.
 */
using Microsoft.AspNetCore.Components;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Queries.Timekeeping;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.TimekeepingSettingsCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Workplace;

namespace PRIVETEC.Shared.RazorLib.Workplace.Drawers;

public partial class AddWorkplaceDrawer : FluxorComponent
{
    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;

    [Inject]
    public IState<BusinessState> BusinessState { get; set; } = null!;

    [Inject]
    public IState<TimekeepingSettingsState> TimekeepingSettingsState { get; set; } = null!;

    [Inject]
    public TimekeepingSettingsQueries TimekeepingSettingsQueries { get; set; } = null!;

    [Inject]
    public WorkplaceCommands WorkplaceCommands { get; set; } = null!;

    private WorkplaceDto? Workplace { get; set; }
    private bool LoadOverlay { get; set; } = false;
    /// <summary>
    /// Setting false drops the draft and closes the drawer. Setting true keeps any current draft
    /// and cannot open the drawer, because only OpenDrawer creates a draft.
    /// </summary>
    private bool IsOpen
    {
        get => Workplace is not null;
        set => Workplace = value ? Workplace : null;
    }

    public async Task OpenDrawer()
    {
        // Ensure the Timeekeeping Settings are loaded
        if (TimekeepingSettingsState.Value.TimekeepingSettings is null)
            await TimekeepingSettingsQueries.GetByBusiness(showSuccess: false, updateState: true);

        // Vars
        var typeSettings = TimekeepingSettingsState.Value.TimekeepingSettings;
        // This is null when no business is selected, and the DTO constructor receives it as is.
        var businessPublicId = BusinessState.Value.SelectedBusiness?.PublicId;

        // Object init
        Workplace = new WorkplaceDto(typeSettings, businessPublicId);

        // Render
        StateHasChanged();
    }

    private async Task Add()
    {
        if (Workplace is null)
            return;

        // Issue the command
        LoadOverlay = true;
        var succeeded = (await WorkplaceCommands.Add(Workplace, showSuccess: true, updateState: true)).Succeeded;
        // On failure the draft is kept, so the drawer stays open with the entered data.
        if (succeeded)
            IsOpen = false;
        LoadOverlay = false;
    }
}
