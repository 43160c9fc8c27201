/*
 * Drawer component for editing an existing employee: it holds the record passed to OpenDrawer plus
 * a copy that the form edits. Only the copy is sent to Update, so the original is untouched if the
 * user cancels or the update fails.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Employee.Drawers;

public partial class EditEmployeeDrawer : ComponentBase
{
    [Inject] public EmployeeCommands EmployeeCommands { get; set; } = null!;

    // ------------------------------- //

    private EmployeeDto? Employee { get; set; } = null;
    private EmployeeDto? EmployeeCopy { get; set; } = null;

    // ------------------------------- //

    private bool LoadOverlay { get; set; } = false;

    // ------------------------------- //

    private bool IsOpen
    {
        get => EmployeeCopy is not null;
        set
        {
            Employee = value ? Employee : null;
            // The copy is taken from whatever Employee holds, so OpenDrawer must assign Employee
            // before setting IsOpen; a null Employee leaves the drawer closed.
            EmployeeCopy = value ? Employee?.Copy() : null;
        }
    }

    // ------------------------------- //

    public void OpenDrawer(EmployeeDto employee)
    {
        Employee = employee;
        IsOpen = true;
        StateHasChanged();
    }

    // ------------------------------- //

    private async Task Update()
    {
        if (EmployeeCopy is null)
            return;

        LoadOverlay = true;

        var response = await EmployeeCommands.Update(EmployeeCopy, showSuccess: true, updateState: true);

        // On failure both records are kept and the drawer stays open with the edits intact.
        if (response.Succeeded is true)
            IsOpen = false;
        
        LoadOverlay = false;
    }
}
