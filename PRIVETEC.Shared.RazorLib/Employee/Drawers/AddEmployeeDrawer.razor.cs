/*
 * Drawer component for creating an employee: opening it builds a fresh employee record tied to the
 * selected business, and saving sends that record to the employee commands with success messages
 * and state updates enabled. Whether the drawer is open depends only on whether a pending record
 * exists, so clearing the record closes it.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;

namespace PRIVETEC.Shared.RazorLib.Employee.Drawers;

public partial class AddEmployeeDrawer : FluxorComponent
{
    [Inject] public IState<BusinessState> BusinessState { get; set; } = null!;
    [Inject] public EmployeeCommands EmployeeCommands { get; set; } = null!;

    /// <summary>
    /// Null when no business is selected; a new record then gets a null business id.
    /// </summary>
    private Guid? BusinessPId => BusinessState.Value.SelectedBusiness?.PublicId;

    // ------------------------------- //

    private EmployeeDto? Employee { get; set; } = null;

    // ------------------------------- //

    private bool LoadOverlay { get; set; } = false;

    // ------------------------------- //

    private bool IsOpen
    {
        get => Employee is not null;
        // Setting true always replaces any pending record with a blank one, and setting false
        // discards it.
        set => Employee = value ? new(BusinessPId, null) : null;
    }

    // ------------------------------- //

    public void OpenDrawer()
    {
        IsOpen = true;
        StateHasChanged();
    }

    // ------------------------------- //

    private async Task Create()
    {
        if (Employee is null)
            return;

        LoadOverlay = true;

        var response = await EmployeeCommands.Add(Employee, showSuccess: true, updateState: true);

        // On failure the drawer stays open with the user's input kept for another try.
        if (response.Succeeded is true)
            IsOpen = false;
        
        LoadOverlay = false;
    }
}
