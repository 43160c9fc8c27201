/*
 * Blazor grid component that shows employee timecards from Fluxor state, sorted by clock-in time,
 * and loads workplaces when the state has none yet. Row actions open the add or view drawers, or a
 * status dialog that gets the timecard and its target status. Bulk approval opens a confirm dialog
 * whose submit callback sends the selected pending timecards to the approval command. On success
 * it clears the selection in both the component and the grid.
 */
using PRIVETEC.Shared.Client.Store.Commands.Timekeeping;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase;
using PRIVETEC.Shared.RazorLib.Timekeeping.Drawers;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using PRIVETEC.Shared.RazorLib.Timekeeping.Dialogs;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.RazorLib.Utilities.Chips;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.DataGrids;

public partial class EmployeeTimecardsDataGrid : FluxorComponent
{
    private MudDataGrid<EmployeeTimecardDto> _dataGrid = null!;
    private AddEmployeeTimecardDrawer _addEmployeeTimecardDrawer = null!;
    private ViewEmployeeTimecardDrawer _viewEmployeeTimecardDrawer = null!;

    [Inject]
    public IDialogService DialogService { get; set; } = null!;

    [Inject]
    public IState<EmployeeTimecardState> EmployeeTimecardState { get; set; } = null!;

    [Inject]
    public IState<WorkplaceState> WorkplaceState { get; set; } = null!;

    [Inject]
    public WorkplaceQueries WorkplaceQueries { get; set; } = null!;

    [Inject]
    public TimecardApprovalCommands TimecardApprovalCommands { get; set; } = null!;

    /// <summary>
    /// Rows the user has selected. It is replaced with a fresh set after a successful bulk
    /// approval.
    /// </summary>
    private HashSet<EmployeeTimecardDto> SelectedTimecards { get; set; } = new();

    private bool LoadOverlay { get; set; }

    /// <summary>
    /// True when the selection is empty.
    /// </summary>
    private bool DisableApprovalAll => !SelectedTimecards.Any();

    private List<WorkplaceDto>? Workplaces => WorkplaceState.Value.Workplaces;

    /// <summary>
    /// Recomputed on each access: builds a new list sorted by ClockIn, or an empty list when the
    /// state holds null.
    /// </summary>
    private List<EmployeeTimecardDto> Timecards =>
        EmployeeTimecardState.Value.EmployeeTimecards?.OrderBy(x => x.ClockIn).ToList()
        ?? new List<EmployeeTimecardDto>();

    protected override async Task OnParametersSetAsync()
    {
        // Fetches only when the workplace list is null, so an empty list already in state is not
        // fetched again.
        if (Workplaces is null)
            await WorkplaceQueries.GetAll(false, true);

        await base.OnParametersSetAsync();
    }

    private void AddTimecard()
    {
        _addEmployeeTimecardDrawer.OpenDrawer();
    }

    private async Task ViewTimecard(EmployeeTimecardDto timecard)
    {
        await _viewEmployeeTimecardDrawer.OpenDrawer(timecard);
    }

    private void OpenApproveTimecard(EmployeeTimecardDto timecard)
    {
        var parameters = new DialogParameters<UpdateEmployeeTimecardStatusDialog>
        {
            { x => x.Timecard, timecard },
            { x => x.NewStatus, TimecardStatus.Approved}
        };

        // The dialog gets an empty title and a preset Approved status, so the user only confirms
        // this one timecard.
        DialogService.Show<UpdateEmployeeTimecardStatusDialog>(string.Empty, parameters);
    }

    private void OpenDenyTimecard(EmployeeTimecardDto timecard)
    {
        var parameters = new DialogParameters<UpdateEmployeeTimecardStatusDialog>
        {
            { x => x.Timecard, timecard },
            { x => x.NewStatus, TimecardStatus.Denied}
        };

        DialogService.Show<UpdateEmployeeTimecardStatusDialog>(string.Empty, parameters);
    }

    private void OpenApproveTimecards()
    {
        // With nothing selected, no confirm dialog is shown.
        if (!SelectedTimecards.Any())
            return;

        // Keys are matched by name to ConfirmDialog parameters, and ApproveTimecards runs only
        // when the user confirms.
        var parameters = new DialogParameters
        {
            { "SubmitActionAsync", new Func<Task>(ApproveTimecards) },
            { "Title", "Approve Timecards" },
            { "Message1", "Confirm Approval" },
            { "Message2", "Click confirm if you are sure you want to approve"
                          + " the selected timecards. " +
                          "Only timecards with the pending status will be approved" }
        };

        DialogService.Show<ConfirmDialog>(string.Empty, parameters);
    }

    private async Task ApproveTimecards()
    {
        // This deferred query re-reads SelectedTimecards each time it is enumerated. For example,
        // with three selected cards (one Approved, one Pending without a PublicId, one Pending
        // with a PublicId), only the last ID is sent.
        var timecardPIds = SelectedTimecards.Where
            (x => x.Status == TimecardStatus.Pending && x.PublicId.HasValue).Select(x => x.PublicId);

        // If no timecard qualifies, the method returns without showing the overlay or calling the
        // command.
        if (!timecardPIds.Any())
            return;

        LoadOverlay = true;

        var response = await TimecardApprovalCommands.ApproveEmployeeTimecards(timecardPIds, true, true);

        if (response.Succeeded)
        {
            // The new set is also given to the grid so its checkboxes clear. On failure the
            // selection is kept so the user can retry.
            SelectedTimecards = new HashSet<EmployeeTimecardDto>();
            _dataGrid.SelectedItems = SelectedTimecards;
        }

        LoadOverlay = false;

        // Re-renders so the overlay is hidden and the cleared selection is shown.
        StateHasChanged();
    }
}
