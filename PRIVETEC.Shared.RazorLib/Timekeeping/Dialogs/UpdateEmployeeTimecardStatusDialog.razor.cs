using PRIVETEC.Shared.Client.Store.Commands.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Dialogs;

public partial class UpdateEmployeeTimecardStatusDialog
{
    [Inject]
    public EmployeeTimecardCommands EmployeeTimecardCommands { get; set; } = null!;

    [CascadingParameter]
    private MudDialogInstance MudDialog { get; set; } = null!;

    /// <summary>
    /// If any of the required properties are not provided, this dialog
    /// will fail LogicalValidation when opened
    /// </summary>
    [Parameter, EditorRequired]
    public EmployeeTimecardDto Timecard { get; set; } = null!;
    /// <summary>
    /// If any of the required properties are not provided, this dialog
    /// will fail LogicalValidation when opened
    /// </summary>
    [Parameter, EditorRequired]
    public TimecardStatus NewStatus { get; set; }

    private AddEmployeeTimecardChangeRequest ChangeRequest { get; set; } = null!;

    private bool LoadOverlay { get; set; } = false;
    private string ModifiedReason { get; set; } = string.Empty;
    /// <summary>
    /// Denying needs a non-blank reason; approving can always submit, and any other status keeps
    /// the submit button disabled.
    /// </summary>
    private bool CanSubmit =>
        NewStatus == TimecardStatus.Denied && !string.IsNullOrWhiteSpace(ModifiedReason)
        || NewStatus == TimecardStatus.Approved;
    public string ActionText
    {
        get
        {
            // Any status other than Approved or Denied yields null, which the markup guards with a
            // null-conditional ToLower.
            return NewStatus switch
            {
                TimecardStatus.Approved => "Approve",
                TimecardStatus.Denied => "Deny",
                _ => null!
            };
        }
    }

    /// <summary>
    /// Dialog options are set once on first initialization, not on each parameter change.
    /// </summary>
    protected override void OnInitialized()
    {
        SetMudDialogOptions();

        base.OnInitialized();
    }

    protected override void OnParametersSet()
    {
        // The request is rebuilt from Timecard on every parameter set, so parameter changes
        // replace any earlier request state.
        ChangeRequest = new AddEmployeeTimecardChangeRequest(Timecard);
        ChangeRequest.NewStatus = NewStatus;

        base.OnParametersSet();
    }

    private void SetMudDialogOptions()
    {
        MudDialog.SetOptions(new DialogOptions { MaxWidth = MaxWidth.ExtraLarge, FullWidth = true, CloseButton = false });
    }

    private async Task OnSubmit()
    {
        // If any new statuses are added, this dialog will not be able to submit them.
        // To accomodate this, we are returning early to always acknowledge the situation
        // where another status is deemed as a valid submit
        if (!(ChangeRequest.NewStatus is TimecardStatus.Approved or TimecardStatus.Denied))
            return;

        LoadOverlay = true;

        // Approvals get a fixed reason, so only a denial sends the text typed into the dialog.
        ChangeRequest.ModifiedReason = NewStatus == TimecardStatus.Approved
            ? "Timecard approved by employer."
            : ModifiedReason;

        var response = await EmployeeTimecardCommands
            .AddChange(ChangeRequest, updateState: true, showSuccess: false);

        LoadOverlay = false;

        // On failure the dialog stays open with its entered reason, letting the user retry; the
        // overlay is already cleared above.
        if (response.Succeeded)
            MudDialog.Close();
    }
    
    private void OnCancel()
    {
        MudDialog.Close();
    }
}
