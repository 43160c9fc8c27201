/*
 * Shows the employee benefit currently selected in the Fluxor store, and lets the user edit or
 * delete it. The drawer's open state comes from that selection, so dispatching
 * SelectEmployeeBenefitAction with a benefit opens it and dispatching null closes it. OpenDrawer
 * selects the benefit and then finds its employee: first the selected employee, then the loaded
 * employee list, then a server query. Edits are made on a copy of the benefit. Update sends that
 * copy, and Delete runs from a confirm dialog; both close the drawer on success by clearing the
 * selection.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Benefit;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeBenefitCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeBenefitCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Benefit.Drawers;

public partial class ViewEmployeeBenefitDrawer : FluxorComponent, IDisposable
{
    [Inject] public IDialogService DialogService { get; set; } = null!;
    [Inject] public IDispatcher Dispatcher { get; set; } = null!;
    [Inject] public IState<EmployeeBenefitState> EmployeeBenefitState { get; set; } = null!;
    [Inject] public IState<EmployeeState> EmployeeState { get; set; } = null!;
    [Inject] public EmployeeBenefitCommands EmployeeBenefitCommands { get; set; } = null!;
    [Inject] public EmployeeQueries EmployeeQueries { get; set; } = null!;
    
    private CheckBenefit? Benefit => EmployeeBenefitState.Value.SelectedEmployeeBenefit;
    private CheckBenefit? BenefitCopy { get; set; }
    private EmployeeDto? Employee { get; set; }

    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }

    /// <summary>
    /// Setting either value leaves edit mode. Only false clears the store selection, because
    /// opening happens through OpenDrawer dispatching a benefit.
    /// </summary>
    private bool IsOpen
    {
        get => Benefit != null;
        set
        {
            EditMode = false;
            
            if (!value)
            {
                Dispatcher.Dispatch(new SelectEmployeeBenefitAction(null));
            }
        }
    }
    
    /// <summary>
    /// Edit mode is on while a copy exists. Turning it on copies the current Benefit, and stays off
    /// if no benefit is selected. Turning it off discards unsaved edits.
    /// </summary>
    private bool EditMode
    {
        get => BenefitCopy != null;
        set => BenefitCopy = value ? Benefit?.Copy() : null;
    }
    
    
    public async Task OpenDrawer(CheckBenefit benefit)
    {
        Dispatcher.Dispatch(new SelectEmployeeBenefitAction(benefit));

        LoadingData = true;
        StateHasChanged();

        // Checking local state first avoids a server call when the employee is already loaded. The
        // query runs only when neither the selected employee nor the list matches
        // benefit.Employee.
        var employee = EmployeeState.Value.SelectedEmployee;
        var viewEmployee = EmployeeState.Value.Employees?
            .FirstOrDefault(x => x.CheckEmployeeId == benefit.Employee);
        
        if (employee?.CheckEmployeeId == benefit.Employee)
        {
            Employee = employee;
        }
        else if (viewEmployee != null)
        {
            Employee = viewEmployee;
        }
        else
        {
            var employeeResult =
                await EmployeeQueries.GetByCheckId(benefit.Employee, showSuccess: false, updateState: true);
            
            if (employeeResult.Succeeded)
            {
                Employee = employeeResult.Data;
            }
        }
        
        LoadingData = false;
        StateHasChanged();
    }
    
    
    private async Task Update()
    {
        // Without edit mode there is no copy to send.
        if (BenefitCopy == null)
        {
            return;
        }
        
        LoadOverlay = true;
        
        // The edited copy is sent, not the selected store value.
        var updateResult = await EmployeeBenefitCommands.Update(benefit: BenefitCopy);
        
        if (updateResult.Succeeded)
        {
            // Closing both clears the selection and drops the copy. On failure the drawer stays
            // open in edit mode with the user's edits kept.
            IsOpen = false;
        }
        
        LoadOverlay = false;
    }

    private void ConfirmDelete()
    {
        if (Benefit == null)
        {
            return;
        }
        
        // The benefit Id is passed as the verification value that Message2 asks the user to enter.
        // Delete is reached only through the dialog's submit action.
        var parameters = new DialogParameters
        {
            { nameof(ConfirmDialog.SubmitActionAsync), () => Delete() },
            { nameof(ConfirmDialog.SubmitColor), Color.Error },
            { nameof(ConfirmDialog.Verification), Benefit.Id },
            { nameof(ConfirmDialog.ConfirmButtonText), "Delete Benefit" },
            { nameof(ConfirmDialog.Title), "Delete Benefit" },
            { nameof(ConfirmDialog.Message1), "Confirm deletion" },
            { nameof(ConfirmDialog.Message2), $"Enter the benefit id below and confirm if you are sure you want to delete benefit for {Benefit.Description}. This action cannot be reversed." },
            { nameof(ConfirmDialog.Message3), $"Benefit Id: {Benefit.Id}" }
        };
        
        DialogService.Show<ConfirmDialog>(string.Empty, parameters);
    }

    /// <summary>
    /// Benefit is read again when the dialog submits, so this guard covers a selection cleared
    /// while the dialog was open.
    /// </summary>
    private async Task Delete()
    {
        if (Benefit == null)
        {
            return;
        }
        
        LoadOverlay = true;
        
        var deleteResult = await EmployeeBenefitCommands.Delete(
            benefitId: Benefit.Id);
        
        if (deleteResult.Succeeded)
        {
            IsOpen = false;
        }
        
        LoadOverlay = false;
        StateHasChanged();
    }

    /// <summary>
    /// Clearing the selection here stops the next instance of the drawer from opening at once on a
    /// stale benefit.
    /// </summary>
    void IDisposable.Dispose()
    {
        base.Dispose();
        Dispatcher.Dispatch(new SelectEmployeeBenefitAction(null));
    }
}
