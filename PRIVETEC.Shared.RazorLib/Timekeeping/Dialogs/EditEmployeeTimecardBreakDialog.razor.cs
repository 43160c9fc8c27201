/*
 * Edits one timecard break through a working copy, so the break passed in changes only when the
 * user submits. The copy is taken from the break each time parameters are set. Submitting writes
 * the copy's times, notes and type back onto the original, clears the copy, closes the dialog and
 * then calls the parent's refresh callback. Cancelling closes and refreshes without touching the
 * original.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Dialogs;

public partial class EditEmployeeTimecardBreakDialog : ComponentBase
{
    [CascadingParameter]
    private MudDialogInstance MudDialog { get; set; }
    
    [Parameter, EditorRequired]
    public WorkplaceDto Workplace { get; set; }
    
    [Parameter, EditorRequired]
    public EmployeeTimecardDto Timecard { get; set; }
    
    [Parameter, EditorRequired]
    public EmployeeTimecardBreakDto TimecardBreak { get; set; }
    
    [Parameter, EditorRequired]
    public Action RefreshCallingComponent { get; set; }
    
    [Parameter, EditorRequired]
    public string Title { get; set; }
    
    [Parameter, EditorRequired]
    public string CancelButtonText { get; set; }
    
    [Parameter, EditorRequired]
    public string SubmitButtonText { get; set; }
    
    private EmployeeTimecardBreakDto? TimecardBreakCopy { get; set; }
    
    ////////////////////////////////////////////////////
    
    protected override void OnInitialized()
    {
        SetMudDialogOptions();
        
        base.OnInitialized();
    }
    
    protected override void OnParametersSet()
    {
        // The copy is recreated whenever the parent sets parameters, which discards any
        // unsubmitted edits in the previous copy.
        TimecardBreakCopy = TimecardBreak.Copy();
        
        base.OnParametersSet();
    }
    
    private void SetMudDialogOptions()
    {
        MudDialog.SetOptions(new DialogOptions { MaxWidth = MaxWidth.Small, FullWidth = true, CloseButton = false });
    }
    
    private async Task OnSubmit()
    {
        // The copy is cleared after a submit, so a repeated submit before parameters are set again
        // does nothing.
        if (TimecardBreakCopy is null)
            return;
        
        // Only these five fields are written back, and any other change made on the copy is not
        // applied.
        TimecardBreak.BreakStart = TimecardBreakCopy.BreakStart;
        TimecardBreak.BreakEnd = TimecardBreakCopy.BreakEnd;
        TimecardBreak.BreakStartNote = TimecardBreakCopy.BreakStartNote;
        TimecardBreak.BreakEndNote = TimecardBreakCopy.BreakEndNote;
        TimecardBreak.Type = TimecardBreakCopy.Type;
        
        TimecardBreakCopy = null;
        
        MudDialog.Close();
        
        // Runs after Close so the caller re-renders with the updated break, and the null check
        // skips it when no callback was given.
        RefreshCallingComponent?.Invoke();
    }
    
    private void OnCancel()
    {
        MudDialog.Close();
        
        RefreshCallingComponent?.Invoke();
    }
}
