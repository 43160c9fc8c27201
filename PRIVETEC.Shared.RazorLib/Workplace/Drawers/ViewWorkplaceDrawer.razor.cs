/*
 * Shows the store's selected workplace in a drawer whose open state comes entirely from
 * WorkplaceState.SelectedWorkplace. OpenDrawer dispatches a selection, and closing dispatches
 * null. Edits go to a copy held in WorkplaceCopy, so the selected state object is not touched
 * until Update sends the copy. A successful update closes the drawer, which also ends edit mode.
 */
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase.Actions;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using Fluxor;
using MudBlazor;
using PRIVETEC.Shared.RazorLib.Shared.Components;

namespace PRIVETEC.Shared.RazorLib.Workplace.Drawers;

public partial class ViewWorkplaceDrawer : FluxorComponent
{
    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;
    [Inject]
    public IState<WorkplaceState> WorkplaceState { get; set; } = null!;
    [Inject]
    public WorkplaceCommands WorkplaceCommands { get; set; } = null!;
    [Parameter]
    public bool PreventEdit { get; set; }

    private WorkplaceDto? Workplace => WorkplaceState.Value.SelectedWorkplace;
    private WorkplaceDto? WorkplaceCopy { get; set; }
    private bool LoadOverlay { get; set; }

    #region Drawer
    /// <summary>
    /// Setting true changes nothing except ending edit mode; opening happens only through a
    /// selection dispatch.
    /// </summary>
    private bool IsOpen
    {
        get => Workplace is not null;
        set
        {
            // Any open or close discards the edit copy, so unsaved changes are lost.
            EditMode = false;

            if (!value)
            {
                Dispatcher.Dispatch(new SelectWorkplaceAction(null));
            }
        }
    }
    #endregion

    #region EditMode
    private bool EditMode
    {
        get => WorkplaceCopy is not null;
        // With no workplace selected the copy is null, so asking for edit mode leaves EditMode
        // false.
        set => WorkplaceCopy = (value) ? Workplace?.Copy() : null;
    }
    #endregion

    public void OpenDrawer(WorkplaceDto workplace)
    {
        Dispatcher.Dispatch(new SelectWorkplaceAction(workplace));
        // OpenDrawer is public and may be called from outside this component's own handlers, so it
        // requests a render itself.
        StateHasChanged();
    }

    private async Task Update()
    {
        if (WorkplaceCopy is null)
            return;

        LoadOverlay = true;

        var response = await WorkplaceCommands.Update(WorkplaceCopy, showSuccess: true, updateState: true);

        // A failed update keeps the drawer open in edit mode with the copy intact.
        if (response.Succeeded)
            IsOpen = false;

        LoadOverlay = false;
    }
}
