using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Dialogs;

public partial class ViewEmployeeTimecardBreakDialog
{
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
    public EmployeeTimecardBreakDto TimecardBreak { get; set; } = null!;

    /// <summary>
    /// Options are applied once on first initialization; later parameter changes keep the same
    /// dialog layout.
    /// </summary>
    protected override void OnInitialized()
    {
        SetMudDialogOptions();

        base.OnInitialized();
    }

    private void SetMudDialogOptions()
    {
        // Large width with no close button, so the dialog is closed only by the caller.
        MudDialog.SetOptions(new DialogOptions { MaxWidth = MaxWidth.Large, FullWidth = true, CloseButton = false });
    }
}
