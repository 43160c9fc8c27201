/*
 * A dialog for adding a new break to an employee timecard. OnParametersSet creates an empty break
 * DTO tied to the timecard's PublicId and gives it to EmployeeTimecardBreakForm together with the
 * timecard's workplace. Submitting sends that DTO through EmployeeTimecardBreakCommands.Add and
 * shows a loading overlay while the call runs. The dialog closes only on a successful response,
 * and Cancel closes it without sending.
 */
using PRIVETEC.Shared.Client.Store.Commands.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using PRIVETEC.Shared.RazorLib.Timekeeping.Forms;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Dialogs;

public class AddEmployeeTimecardBreakDialog : ComponentBase
{
    [Inject]
    public EmployeeTimecardBreakCommands EmployeeTimecardBreakCommands { get; set; } = null!;
    
    /// <summary>
    /// Supplied by the enclosing MudBlazor dialog. Both SetMudDialogOptions and the Close calls
    /// depend on it.
    /// </summary>
    [CascadingParameter]
    private MudDialogInstance MudDialog { get; set; } = null!;
    
    /// <summary>
    /// Required because OnParametersSet reads Timecard.PublicId and RenderDialogContent reads
    /// Timecard.Workplace. A null value would throw at either point.
    /// </summary>
    [Parameter, EditorRequired]
    public EmployeeTimecardDto Timecard { get; set; } = null!;
    
    // Properties
    private EmployeeTimecardBreakDto TimecardBreak { get; set; } = null!;
    /// <summary>
    /// True only while OnSubmit awaits the Add command, and passed to LoadingOverlay when
    /// rendering.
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
        // A new DTO is built from the timecard's PublicId each time parameters are set, which
        // links the break to its timecard before the form fills in the rest.
        TimecardBreak = new EmployeeTimecardBreakDto(Timecard.PublicId);
        base.OnParametersSet();
    }

    // Helper Methods
    private void SetMudDialogOptions()
    {
        MudDialog.SetOptions(new DialogOptions { MaxWidth = MaxWidth.Large, FullWidth = true, CloseButton = false });
    }

    // Parent Event Handlers
    private async Task OnSubmit()
    {
        LoadOverlay = true;
        // The instance sent here is the one the form was given, with showSuccess and updateState
        // both set to true.
        var response = await EmployeeTimecardBreakCommands.Add(TimecardBreak, showSuccess: true, updateState: true);
        LoadOverlay = false;

        // A failed response leaves the dialog open with the entered break, so the user can retry.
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
        builder.OpenComponent<ScrollableDialog>(0);
        builder.AddComponentParameter(1, "TitleContent", new RenderFragment(RenderTitleContent));
        builder.AddComponentParameter(2, "DialogContent", new RenderFragment(RenderDialogContent));
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(3);
        builder.AddComponentParameter(4, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void RenderTitleContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h6);
        builder.AddComponentParameter(2, "ChildContent", new RenderFragment(content => content.AddContent(0, "Add Timecard Break")));
        builder.CloseComponent();
    }

    private void RenderDialogContent(RenderTreeBuilder builder)
    {
        // Besides the timecard and the break being edited, the form receives the timecard's
        // workplace along with the button texts and handlers.
        builder.OpenComponent<EmployeeTimecardBreakForm>(0);
        builder.AddComponentParameter(1, "Timecard", Timecard);
        builder.AddComponentParameter(2, "TimecardBreak", TimecardBreak);
        builder.AddComponentParameter(3, "Workplace", Timecard.Workplace);
        builder.AddComponentParameter(4, "SubmitText", "Add Break");
        builder.AddComponentParameter(5, "OnSubmitAsync", new Func<Task>(OnSubmit));
        builder.AddComponentParameter(6, "OnCancel", new Action(OnCancel));
        builder.AddComponentParameter(7, "CancelText", "Cancel");
        builder.CloseComponent();
    }
}
