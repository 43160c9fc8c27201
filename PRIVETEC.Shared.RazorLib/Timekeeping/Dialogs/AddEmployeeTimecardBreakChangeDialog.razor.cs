/*
 * A dialog for submitting a change request against an existing break on an employee timecard.
 * OnParametersSet builds a new request from the Timecard and TimecardBreak parameters and hands it
 * to EmployeeTimecardBreakChangeRequestForm along with the submit and cancel handlers. Submitting
 * sends the request through EmployeeTimecardBreakCommands.AddChange and turns the loading overlay
 * on for the duration of the call. The dialog closes only when the response succeeds, while Cancel
 * closes it without sending anything.
 */
using PRIVETEC.Shared.Client.Store.Commands.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using PRIVETEC.Shared.RazorLib.Timekeeping.Forms;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Dialogs;

public class AddEmployeeTimecardBreakChangeDialog : ComponentBase
{
    [Inject]
    public EmployeeTimecardBreakCommands EmployeeTimecardBreakCommands { get; set; } = null!;
    
    /// <summary>
    /// Cascaded from the enclosing MudBlazor dialog. OnInitialized calls SetOptions on it, so this
    /// component must be shown as a dialog and not rendered on its own.
    /// </summary>
    [CascadingParameter]
    private MudDialogInstance MudDialog { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public EmployeeTimecardDto Timecard { get; set; } = null!;
    [Parameter, EditorRequired]
    public EmployeeTimecardBreakDto TimecardBreak { get; set; } = null!;
    
    // Properties
    private AddEmployeeTimecardBreakChangeRequest ChangeRequest { get; set; } = null!;
    /// <summary>
    /// Passed to LoadingOverlay on every render. OnSubmit sets it to true before the command call
    /// and back to false after it.
    /// </summary>
    private bool LoadOverlay { get; set; } = false;

    // Lifecycle Events
    protected override void OnInitialized()
    {
        SetMudDialogOptions();
        base.OnInitialized();
    }
    
    protected override void OnParametersSet()
    {
        // Runs whenever the parent supplies parameters, so any later parameter update swaps in a
        // fresh request, and the form receives that new instance on the next render.
        ChangeRequest = new AddEmployeeTimecardBreakChangeRequest(Timecard, TimecardBreak);
        base.OnParametersSet();
    }

    // Helper Methods
    private void SetMudDialogOptions()
    {
        // With the title-bar close button hidden, the form's Cancel action, which routes to
        // OnCancel, is the close control this component offers.
        MudDialog.SetOptions(new DialogOptions { MaxWidth = MaxWidth.Large, FullWidth = true, CloseButton = false });
    }

    // Parent Event Handlers
    private async Task OnSubmit()
    {
        LoadOverlay = true;
        // updateState lets the store reflect the new change request, and showSuccess reports the
        // outcome to the user.
        var response = await EmployeeTimecardBreakCommands.AddChange(ChangeRequest, showSuccess: true, updateState: true);
        LoadOverlay = false;

        // On failure the dialog stays open and ChangeRequest is kept, so the user can adjust the
        // form and submit again.
        if (response.Succeeded)
            MudDialog.Close();
    }

    private void OnCancel()
    {
        MudDialog.Close();
    }

    // Rendering
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Blazor's diff uses the literal sequence numbers to match frames between renders, so each
        // call keeps a fixed number rather than a computed one.
        builder.OpenComponent<ScrollableDialog>(0);
        builder.AddComponentParameter(1, "TitleContent", new RenderFragment(RenderTitleContent));
        builder.AddComponentParameter(2, "DialogContent", new RenderFragment(RenderDialogContent));
        builder.CloseComponent();

        // The overlay is emitted after the dialog as a sibling, and its Loading flag comes from
        // LoadOverlay.
        builder.OpenComponent<LoadingOverlay>(3);
        builder.AddComponentParameter(4, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void RenderTitleContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h6);
        builder.AddComponentParameter(2, "ChildContent", new RenderFragment(content => content.AddContent(0, "Timecard Break Change")));
        builder.CloseComponent();
    }

    private void RenderDialogContent(RenderTreeBuilder builder)
    {
        // The form gets the timecard for context, the ChangeRequest that OnSubmit later sends, and
        // the two handlers for its buttons.
        builder.OpenComponent<EmployeeTimecardBreakChangeRequestForm>(0);
        builder.AddComponentParameter(1, "Timecard", Timecard);
        builder.AddComponentParameter(2, "ChangeRequest", ChangeRequest);
        builder.AddComponentParameter(3, "SubmitText", "Add Break Change");
        builder.AddComponentParameter(4, "OnSubmitAsync", new Func<Task>(OnSubmit));
        builder.AddComponentParameter(5, "OnCancel", new Action(OnCancel));
        builder.AddComponentParameter(6, "CancelText", "Cancel");
        builder.CloseComponent();
    }
}
