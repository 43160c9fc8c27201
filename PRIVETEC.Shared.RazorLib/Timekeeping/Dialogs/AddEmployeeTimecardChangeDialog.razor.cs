/*
 * Drives a dialog that builds a change request for one employee timecard and submits it. When
 * parameters arrive, it creates a fresh request from the timecard and loads the employee to fill
 * the workplace list, with LoadingData raised during that fetch. Submitting sends the request
 * through the timecard commands with LoadOverlay raised during the call. The dialog closes only
 * when the result reports success.
 */
using PRIVETEC.Shared.Client.Store.Commands.Timekeeping;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Dialogs;

public partial class AddEmployeeTimecardChangeDialog : ComponentBase
{
    [CascadingParameter]
    private MudDialogInstance MudDialog { get; set; }

    [Inject] public EmployeeQueries EmployeeQueries { get; set; } = null!;
    [Inject] public EmployeeTimecardCommands EmployeeTimecardCommands { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public EmployeeTimecardDto Timecard { get; set; } = null!;
    
    private AddEmployeeTimecardChangeRequest ChangeRequest { get; set; } = null!;
    private List<WorkplaceDto> Workplaces { get; set; } = null!;

    private bool LoadingData { get; set; } = false;
    private bool LoadOverlay { get; set; } = false;
    
    //--------------------------------------------------
    
    protected override void OnInitialized()
    {
        SetMudDialogOptions();
        
        base.OnInitialized();
    }
    
    protected override async Task OnParametersSetAsync()
    {
        // The request is rebuilt on every parameter set, so any edits held in the previous request
        // are replaced whenever the parent passes parameters again.
        ChangeRequest = new AddEmployeeTimecardChangeRequest(Timecard, null);
        
        LoadingData = true;
        
        HttpResult<EmployeeDto?> employeeResponse = 
            await EmployeeQueries.Get(Timecard.EmployeePId, false, false);

        // On failure Workplaces keeps its prior value, which is null until a fetch has succeeded.
        if (employeeResponse.Succeeded)
        {
            Workplaces = employeeResponse.Data.Workplaces;
        }
        
        LoadingData = false;
        
        // Requests a render so the markup sees LoadingData back at false along with the loaded
        // workplaces.
        StateHasChanged();

        await base.OnParametersSetAsync();
    }
    
    private void SetMudDialogOptions()
    {
        MudDialog.SetOptions(new DialogOptions { MaxWidth = MaxWidth.Small, FullWidth = true, CloseButton = false });
    }
    
    private async Task OnSubmit()
    {
        LoadOverlay = true;
        
        HttpResult<EmployeeTimecardDto?> timecardResponse =
            await EmployeeTimecardCommands.AddChange(ChangeRequest, true, true);

        LoadOverlay = false;
        
        // A failed result leaves the dialog open with the same request, so the user can submit
        // again.
        if (timecardResponse.Succeeded)
        {
            MudDialog.Close();
        }
    }
    
    private void OnCancel()
    {
        MudDialog.Close();
    }
}
