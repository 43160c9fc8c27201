/*
 * A side drawer that shows the employee timecard currently selected in the Fluxor store. Its open
 * state is derived entirely from that selection: reading Timecard reads the store, and assigning
 * it dispatches SelectEmployeeTimecardAction. The drawer is therefore open whenever a timecard is
 * selected, and closing it dispatches a null selection. OpenDrawer first loads workplaces through
 * WorkplaceQueries when the store has none, showing a loading indicator in place of the details,
 * and then selects the given timecard. The header shows a status chip, and the summary row offers
 * approve and deny buttons that open UpdateEmployeeTimecardStatusDialog with the matching target
 * status.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using PRIVETEC.Shared.Client.Store.Commands.Timekeeping;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Queries.Timekeeping;
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase.Actions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;
using PRIVETEC.Shared.RazorLib.Timekeeping.Dialogs;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.RazorLib.Utilities.Chips;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Timekeeping.Components;
using LoadingDataIndicator = PRIVETEC.Shared.RazorLib.Shared.Components.LoadingData;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Drawers;

/// <summary>
/// FluxorComponent re-renders this drawer when the injected IState values change, which is how a
/// dispatched selection reaches the view.
/// </summary>
public class ViewEmployeeTimecardDrawer : FluxorComponent
{
    [Inject]
    public IDialogService DialogService { get; set; } = null!;
    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;
    [Inject]
    public IState<EmployeeTimecardState> EmployeeTimecardState { get; set; } = null!;
    [Inject]
    public IState<WorkplaceState> WorkplaceState { get; set; } = null!;
    /// <summary>
    /// Used only by OpenDrawer, to fill WorkplaceState when it has no workplace list yet.
    /// </summary>
    [Inject]
    public WorkplaceQueries WorkplaceQueries { get; set; } = null!;
    
    // State Properties
    private List<WorkplaceDto>? Workplaces => WorkplaceState.Value.Workplaces;
    /// <summary>
    /// The setter does not store a field; it dispatches to the store, so any value read back comes
    /// from EmployeeTimecardState and not from the assignment itself.
    /// </summary>
    private EmployeeTimecardDto? Timecard
    {
        get => EmployeeTimecardState.Value.SelectedEmployeeTimecard;
        set => Dispatcher.Dispatch(new SelectEmployeeTimecardAction(value));
    }
    
    // Local Properties
    private bool LoadingData { get; set; }
    /// <summary>
    /// Setting false dispatches a null selection, which closes the drawer. Setting true
    /// re-dispatches the current selection, so it cannot open the drawer when nothing is selected.
    /// For example, when the drawer reports Open false, Timecard becomes null and IsOpen then reads
    /// false.
    /// </summary>
    private bool IsOpen
    {
        get => Timecard is not null;
        set => Timecard = value ? Timecard : null;
    }
    
    // Public Methods
    public async Task OpenDrawer(EmployeeTimecardDto timecard)
    {
        // A null list means workplaces were never loaded. An empty list counts as loaded, so the
        // query is skipped.
        if (Workplaces is null)
        {
            LoadingData = true;
            await WorkplaceQueries.GetAll(false, true);
            LoadingData = false;
        }
        
        // The timecard is selected only after the workplace load finishes, so the drawer opens
        // with its workplace data already requested.
        Timecard = timecard;
        // OpenDrawer is called from outside rather than from a Blazor event, so the re-render is
        // requested explicitly.
        StateHasChanged();
    }

    // Private Methods
    private void OpenApproveTimecard()
    {
        // The dialog is shown with an empty title and receives the selected timecard together with
        // Approved as the status to apply.
        var parameters = new DialogParameters<UpdateEmployeeTimecardStatusDialog>
        {
            { x => x.Timecard, Timecard },
            { x => x.NewStatus, TimecardStatus.Approved }
        };
        DialogService.Show<UpdateEmployeeTimecardStatusDialog>(string.Empty, parameters);
    }

    private void OpenDenyTimecard()
    {
        // Mirrors the approve flow but passes Denied as the status to apply.
        var parameters = new DialogParameters<UpdateEmployeeTimecardStatusDialog>
        {
            { x => x.Timecard, Timecard },
            { x => x.NewStatus, TimecardStatus.Denied }
        };
        DialogService.Show<UpdateEmployeeTimecardStatusDialog>(string.Empty, parameters);
    }
    
    /// <summary>
    /// Reselects the given timecard through the store-backed setter and re-renders, so the drawer
    /// shows whichever instance the caller passes in.
    /// </summary>
    private Action<EmployeeTimecardDto> UpdateTimecardDrawerTimecard => timecard =>
    {
        Timecard = timecard;
        StateHasChanged();
    };

    // Rendering
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        // Two-way binding: when the Drawer reports a change, it goes through IsOpen, and closing
        // therefore clears the store selection.
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => { IsOpen = value; }));
        builder.AddComponentParameter(3, "HeaderContent", new RenderFragment(RenderHeaderContent));
        builder.AddComponentParameter(4, "DrawerContent", new RenderFragment(RenderDrawerContent));
        builder.CloseComponent();
    }

    private void RenderHeaderContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-center gap-3 w-100");

        builder.OpenComponent<MudText>(2);
        builder.AddComponentParameter(3, "Class", "fw-bold");
        builder.AddComponentParameter(4, "Typo", Typo.h5);
        builder.AddComponentParameter(5, "ChildContent", new RenderFragment(content => content.AddContent(0, "Timecard Details")));
        builder.CloseComponent();

        builder.OpenComponent<MudSpacer>(6);
        builder.CloseComponent();

        // The chip's color and text both come from Timecard through null-conditional access, so
        // the header still renders when no timecard is selected.
        builder.OpenComponent<MudChip<string>>(7);
        builder.AddComponentParameter(8, "Label", true);
        builder.AddComponentParameter(9, "Size", Size.Small);
        builder.AddComponentParameter(10, "Color", TimecardChips.Status(Timecard?.Status));
        builder.AddComponentParameter(11, "ChildContent", new RenderFragment(RenderStatusChipContent));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void RenderStatusChipContent(RenderTreeBuilder builder)
    {
        builder.AddContent(0, Timecard?.Status.Description());
    }

    private void RenderDrawerContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column h-100");

        // The summary grid is rendered in every state, including while workplaces load, so the Id
        // and the action buttons stay visible.
        builder.OpenComponent<MudGrid>(2);
        builder.AddComponentParameter(3, "Class", "mb-12");
        builder.AddComponentParameter(4, "ChildContent", new RenderFragment(RenderTimecardSummary));
        builder.CloseComponent();

        // Details appear only when loading is finished and a timecard is selected. During loading,
        // the indicator takes their place.
        if (!LoadingData)
        {
            if (Timecard is not null)
            {
                builder.OpenComponent<EmployeeTimecardDetails>(5);
                builder.AddComponentParameter(6, "Timecard", Timecard);
                builder.CloseComponent();
            }
        }
        else
        {
            builder.OpenComponent<LoadingDataIndicator>(7);
            builder.AddComponentParameter(8, "Size", Size.Medium);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    private void RenderTimecardSummary(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 12);
        builder.AddComponentParameter(2, "ChildContent", new RenderFragment(RenderTimecardSummaryRow));
        builder.CloseComponent();
    }

    private void RenderTimecardSummaryRow(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-center gap-3");

        builder.OpenElement(2, "div");
        builder.OpenComponent<MudText>(3);
        builder.AddComponentParameter(4, "Class", "fw-bold");
        builder.AddComponentParameter(5, "Typo", Typo.subtitle1);
        builder.AddComponentParameter(6, "ChildContent", new RenderFragment(content => content.AddContent(0, "Timecard Id")));
        builder.CloseComponent();
        builder.OpenComponent<MudText>(7);
        builder.AddComponentParameter(8, "Typo", Typo.body1);
        // Shows the timecard's PublicId, which is null-safe for the moment the selection is
        // cleared.
        builder.AddComponentParameter(9, "ChildContent", new RenderFragment(content => content.AddContent(0, Timecard?.PublicId)));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<MudSpacer>(10);
        builder.CloseComponent();

        // Each action button sits inside a tooltip that labels it, because the buttons show only
        // an icon.
        builder.OpenComponent<MudTooltip>(11);
        builder.AddComponentParameter(12, "Text", "Approve Timecard");
        builder.AddComponentParameter(13, "ChildContent", new RenderFragment(RenderApproveButton));
        builder.CloseComponent();

        builder.OpenComponent<MudTooltip>(14);
        builder.AddComponentParameter(15, "Text", "Deny Timecard");
        builder.AddComponentParameter(16, "ChildContent", new RenderFragment(RenderDenyButton));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void RenderApproveButton(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudFab>(0);
        builder.AddComponentParameter(1, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41z\"/>");
        builder.AddComponentParameter(2, "Size", Size.Small);
        builder.AddComponentParameter(3, "Color", Color.Success);
        builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenApproveTimecard));
        // Disabled only when the timecard is already Approved. A Denied timecard can still be
        // approved, so the button switches it from Denied to Approved.
        builder.AddComponentParameter(5, "Disabled", Timecard?.Status == TimecardStatus.Approved);
        builder.CloseComponent();
    }

    private void RenderDenyButton(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudFab>(0);
        builder.AddComponentParameter(1, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.47 2 2 6.47 2 12s4.47 10 10 10 10-4.47 10-10S17.53 2 12 2zm5 13.59L15.59 17 12 13.41 8.41 17 7 15.59 10.59 12 7 8.41 8.41 7 12 10.59 15.59 7 17 8.41 13.41 12 17 15.59z\"/>");
        builder.AddComponentParameter(2, "Size", Size.Small);
        builder.AddComponentParameter(3, "Color", Color.Error);
        builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenDenyTimecard));
        // Disabled only when the status is already Denied. An Approved or pending timecard can
        // still be denied through the same status dialog.
        builder.AddComponentParameter(5, "Disabled", Timecard?.Status == TimecardStatus.Denied);
        builder.CloseComponent();
    }
}
