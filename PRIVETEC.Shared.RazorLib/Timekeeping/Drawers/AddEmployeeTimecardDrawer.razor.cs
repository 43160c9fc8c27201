/*
 * Drawer for entering a new employee timecard. OpenDrawer creates a blank draft, the render tree
 * binds that draft to EmployeeTimecardForm inside a Drawer, and the form's submit runs Create,
 * which sends the draft through EmployeeTimecardCommands.Add. Whether the drawer is open depends
 * only on whether a draft exists, so opening, closing and a successful save all go through the
 * IsOpen setter. A LoadingOverlay, rendered beside the drawer, is shown while Add is awaited.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.Client.Store.Commands.Timekeeping;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using PRIVETEC.Shared.RazorLib.Timekeeping.Forms;
using Fluxor;
using Fluxor.Blazor.Web.Components;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Drawers;

public class AddEmployeeTimecardDrawer : FluxorComponent
{
    [Inject]
    public IState<EmployeeState> EmployeeState { get; set; } = null!;

	[Inject]
	public EmployeeTimecardCommands EmployeeTimecardCommands { get; set; } = null!;

    public List<EmployeeDto> Employees => EmployeeState.Value.Employees;
    public EmployeeDto? SelectedEmployee => EmployeeState.Value.SelectedEmployee;

    /// <summary>
    /// The unsaved draft bound to the form; null means the drawer is closed and no form is
    /// rendered.
    /// </summary>
    private EmployeeTimecardDto? Timecard { get; set; }
    private bool LoadOverlay { get; set; }

    private bool IsOpen
    {
        // Setting true always starts a fresh draft with Pending status, discarding any earlier
        // unsaved input; setting false drops the draft.
        get => Timecard is not null;
        set => Timecard = value
            ? new EmployeeTimecardDto(TimecardStatus.Pending)
            : null;
    }

    public void OpenDrawer()
    {
        IsOpen = true;

        // A call to this public method does not by itself cause a render, so one is requested here
        // to show the drawer.
        StateHasChanged();
    }

    private async Task Create()
    {
        // A submit that arrives after the draft was dropped, for example after the drawer closed,
        // does nothing.
        if (Timecard is null)
            return;

        LoadOverlay = true;
        // Renders the overlay before the await, so it is visible while the request runs.
        StateHasChanged();

        var response = await EmployeeTimecardCommands.Add(Timecard, true, true);

        if (response.Succeeded)
        {
            // Clears the draft and hides the form; on failure the draft is kept so the user can
            // correct it and submit again.
            IsOpen = false;
        }

        // Reset after both outcomes, so the overlay never stays up after the call returns.
        LoadOverlay = false;
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        // Goes through the IsOpen setter, so closing from the drawer discards the draft, and an
        // OpenChanged(true) would replace the draft with a fresh Pending one.
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { IsOpen = value; }));
        builder.AddAttribute(3, "HeaderContent", (RenderFragment)(header =>
        {
            header.OpenElement(0, "div");
            header.AddAttribute(1, "class", "d-flex align-center gap-3 w-100");
            header.OpenComponent<MudBlazor.MudText>(2);
            header.AddComponentParameter(3, "Class", "fw-bold");
            header.AddComponentParameter(4, "Typo", MudBlazor.Typo.h5);
            header.AddAttribute(5, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Add Timecard")));
            header.CloseComponent();
            header.CloseElement();
        }));
        // Each RenderFragment gets its own builder, so sequence numbers inside it start again at
        // 0.
        builder.AddAttribute(4, "DrawerContent", (RenderFragment)(content =>
        {
            content.OpenElement(0, "div");
            content.AddAttribute(1, "class", "d-flex flex-column h-100");
            if (Timecard is not null)
            {
                content.OpenComponent<EmployeeTimecardForm>(2);
                content.AddComponentParameter(3, "Timecard", Timecard);
                content.AddComponentParameter(4, "OnSubmitAsync", (Func<Task>)Create);
                content.AddComponentParameter(5, "ButtonText", "Add Timecard");
                content.CloseComponent();
            }
            content.CloseElement();
        }));
        builder.CloseComponent();

        // Sequence 5 continues after the Drawer's 0–4 in the same builder, which keeps the diff
        // stable.
        builder.OpenComponent<LoadingOverlay>(5);
        builder.AddComponentParameter(6, "Loading", LoadOverlay);
        builder.CloseComponent();
    }
}
