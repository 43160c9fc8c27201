/*
 * Drawer that shows the employee selected in the shared Fluxor employee state and can switch into
 * edit mode on a private copy. Opening and closing go through a dispatched SelectEmployeeAction,
 * so visibility follows the store: any component that changes the selection also opens or closes
 * this drawer. Saving sends the copy to the employee commands and, on success, clears the
 * selection.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;

namespace PRIVETEC.Shared.RazorLib.Employee.Drawers;

public partial class ViewEmployeeDrawer : FluxorComponent
{
    [Inject] public IDispatcher Dispatcher { get; set; } = null!;
    [Inject] public IState<EmployeeState> EmployeeState { get; set; } = null!;
    [Inject] public EmployeeCommands EmployeeCommands { get; set; } = null!;

    // ------------------------------- //

    private EmployeeDto? Employee => EmployeeState.Value.SelectedEmployee;

    private EmployeeDto? EmployeeCopy { get; set; } = null;

    // ------------------------------- //

    private bool LoadOverlay { get; set; } = false;

    // ------------------------------- //

    private bool IsOpen
    {
        get => EmployeeState.Value.SelectedEmployee is not null;
        set
        {
            // Any change of open state leaves edit mode and discards unsaved edits; only closing
            // clears the selection in the store.
            EditMode = false;

            if (value is false)
                Dispatcher.Dispatch(new SelectEmployeeAction(null));
        }
    }

    // ------------------------------- //

    public bool EditMode
    {
        get => EmployeeCopy is not null;
        // With no employee selected the copy stays null, so edit mode stays off.
        set => EmployeeCopy = value ? Employee?.Copy() : null;
    }

    // ------------------------------- //

    public void OpenDrawer(EmployeeDto employee)
    {
        Dispatcher.Dispatch(new SelectEmployeeAction(employee));
    }

    // ------------------------------- //

    private async Task Update()
    {
        if (EmployeeCopy is null)
            return;

        LoadOverlay = true;

        var response = await EmployeeCommands.Update(EmployeeCopy, showSuccess: true, updateState: true);

        if (response.Succeeded is true)
            IsOpen = false;
        
        LoadOverlay = false;
    }
}
