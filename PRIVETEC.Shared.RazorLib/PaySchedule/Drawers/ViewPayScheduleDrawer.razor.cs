/*
 * Shows the pay schedule selected in the Fluxor PayScheduleState in a drawer, with a switch that
 * changes it from a read-only details view into an edit form. Whether the drawer is open is
 * derived from that selection, and closing it dispatches a null selection. Edit mode exists only
 * while an UpdatePayScheduleRequest copy of the schedule is held, so turning it on builds the copy
 * and turning it off discards it. OpenDrawer selects a schedule from outside; submitting the form
 * runs Update, which sends the copy through PayScheduleCommands and closes the drawer when the
 * result succeeds.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.PaySchedule;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase.Actions;
using PRIVETEC.Shared.Payroll.PaySchedule;
using PRIVETEC.Shared.RazorLib.PaySchedule.Components;
using PRIVETEC.Shared.RazorLib.PaySchedule.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.PaySchedule.Drawers;

public class ViewPayScheduleDrawer : FluxorComponent
{
    [Inject] public IDispatcher Dispatcher { get; set; } = null!;
    [Inject] public IState<PayScheduleState> PayScheduleState { get; set; } = null!;
    [Inject] public PayScheduleCommands PayScheduleCommands { get; set; } = null!;
    
    /// <summary>
    /// Read fresh from state on every access, so any render after a selection change picks up the
    /// new schedule without a local copy.
    /// </summary>
    private PayScheduleDto? PaySchedule => PayScheduleState.Value.SelectedPaySchedule;
    
    private UpdatePayScheduleRequest? UpdatePayScheduleRequest { get; set; }
    
    private bool LoadOverlay { get; set; }
    
    /// <summary>
    /// Bound two-way to the drawer's Open parameter. The getter only mirrors the selection, so
    /// opening through the binding changes nothing until a schedule is selected.
    /// </summary>
    private bool IsOpen
    {
        get => PaySchedule is not null;
        set
        {
            // Every open or close leaves edit mode, which drops any unsaved edits in the request.
            EditMode = false;

            if (value) 
                return;

            // Clearing the selection is what makes the getter return false and close the drawer.
            Dispatcher.Dispatch(new SelectPayScheduleAction(null));
        }
    }

    private bool EditMode
    {
        get => UpdatePayScheduleRequest is not null;
        // If no schedule is selected, ToRequest is never called and the request stays null, so
        // EditMode reads false even after being set to true.
        set => UpdatePayScheduleRequest = value
            ? PaySchedule?.ToRequest()
            : null;
    }
    
    public void OpenDrawer(PayScheduleDto paySchedule)
    {
        // Discards any edit request left from an earlier schedule before the new one is shown.
        EditMode = false;
        Dispatcher.Dispatch(new SelectPayScheduleAction(paySchedule));
        
        // Called from outside the normal event flow, so a render is requested explicitly.
        StateHasChanged();
    }
    
    private async Task Update()
    {
        // Update is only wired to the form, which is rendered only in edit mode; this guard covers
        // a call after edit mode was switched off.
        if (UpdatePayScheduleRequest is null)
            return;
        LoadOverlay = true;
        var result = await PayScheduleCommands.Update(UpdatePayScheduleRequest, true, true);
        if (result.Succeeded)
            IsOpen = false;
        LoadOverlay = false;
    }

    /// <summary>
    /// Sequence numbers are fixed literals, one per call site, so the renderer can diff
    /// consistently across the branches below.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => { IsOpen = value; }));
        builder.AddComponentParameter(3, "HeaderContent", (RenderFragment)(header =>
        {
            header.OpenElement(4, "div");
            header.AddAttribute(5, "class", "w-100");

            header.OpenComponent<MudText>(6);
            header.AddComponentParameter(7, "Class", "fw-bold");
            header.AddComponentParameter(8, "Typo", Typo.h5);
            header.AddComponentParameter(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, "Pay Schedule Details")));
            header.CloseComponent();

            header.OpenComponent<MudTooltip>(11);
            header.AddComponentParameter(12, "Text", EditMode ? "Disable Edit Mode" : "Enable Edit Mode");
            header.AddComponentParameter(13, "ChildContent", (RenderFragment)(tooltip =>
            {
                tooltip.OpenComponent<MudSwitch<bool>>(14);
                tooltip.AddComponentParameter(15, "Color", Color.Primary);
                tooltip.AddComponentParameter(16, "Label", "Edit Mode");
                tooltip.AddComponentParameter(17, "Value", EditMode);
                tooltip.AddComponentParameter(18, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { EditMode = value; }));
                tooltip.CloseComponent();
            }));
            header.CloseComponent();

            header.CloseElement();
        }));
        builder.AddComponentParameter(19, "DrawerContent", (RenderFragment)(content =>
        {
            content.OpenElement(20, "div");
            content.AddAttribute(21, "class", "d-flex flex-column h-100");

            content.OpenComponent<MudGrid>(22);
            content.AddComponentParameter(23, "Class", "mb-12");
            content.AddComponentParameter(24, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(25);
                grid.AddComponentParameter(26, "xs", 12);
                grid.AddComponentParameter(27, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(28);
                    item.AddComponentParameter(29, "Class", "fw-bold");
                    item.AddComponentParameter(30, "Typo", Typo.subtitle1);
                    item.AddComponentParameter(31, "ChildContent", (RenderFragment)(text => text.AddContent(32, "Pay Schedule Id")));
                    item.CloseComponent();

                    item.OpenComponent<MudText>(33);
                    item.AddComponentParameter(34, "Typo", Typo.body1);
                    // PublicId is read through a null-conditional, so this row still renders while
                    // nothing is selected.
                    item.AddComponentParameter(35, "ChildContent", (RenderFragment)(text => text.AddContent(36, PaySchedule?.PublicId)));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            content.CloseComponent();

            if (PaySchedule is not null)
            {
                // EditMode already means the request is set. The explicit null check lets the
                // compiler accept the request in the cast below.
                if (EditMode && UpdatePayScheduleRequest is not null)
                {
                    content.OpenComponent<PayScheduleForm>(37);
                    content.AddComponentParameter(38, "PayScheduleRequest", (IPayScheduleRequest)UpdatePayScheduleRequest);
                    content.AddComponentParameter(39, "OnSubmitAsync", new Func<Task>(Update));
                    content.AddComponentParameter(40, "ButtonText", "Update Pay Schedule");
                    content.CloseComponent();
                }
                else
                {
                    content.OpenComponent<PayScheduleDetails>(41);
                    content.AddComponentParameter(42, "PaySchedule", PaySchedule);
                    content.CloseComponent();
                }
            }

            content.CloseElement();
        }));
        builder.CloseComponent();

        // Rendered beside the drawer rather than inside it, and driven only by LoadOverlay during
        // Update.
        builder.OpenComponent<LoadingOverlay>(43);
        builder.AddComponentParameter(44, "Loading", LoadOverlay);
        builder.CloseComponent();
    }
}
