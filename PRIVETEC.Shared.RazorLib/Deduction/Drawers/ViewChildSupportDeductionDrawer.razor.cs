/*
 * Drives a drawer that shows one child-support deduction and lets the user edit, update or delete
 * it. Whether the drawer is open comes from the Fluxor store's selected deduction, so opening and
 * closing work by dispatching a select action. Edits go to a copy held in DeductionCopy, so the
 * store's deduction is not changed until an update succeeds. The employee shown comes first from
 * the store's selected employee, then from the store's employee list, and only then from the API.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.ChildSupportDeductionCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ChildSupportDeductionCase.Actions;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.Enums.Check;
using MudBlazor;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using PRIVETEC.Shared.RazorLib.Deduction.Forms;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Deduction;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;

namespace PRIVETEC.Shared.RazorLib.Deduction.Drawers;

public partial class ViewChildSupportDeductionDrawer : FluxorComponent
{
    [Inject] public IDialogService DialogService { get; set; } = null!;
    [Inject] public IDispatcher Dispatcher { get; set; } = null!;
    [Inject] public IState<ChildSupportDeductionState> ChildSupportDeductionState { get; set; } = null!;
    [Inject] public IState<EmployeeState> EmployeeState { get; set; } = null!;
    [Inject] public ChildSupportDeductionCommands ChildSupportDeductionCommands { get; set; } = null!;
    [Inject] public EmployeeQueries EmployeeQueries { get; set; } = null!;

    /// <summary>
    /// This reads the store each time, so it follows any later select action.
    /// </summary>
    private CheckDeduction? Deduction => ChildSupportDeductionState.Value.SelectedChildSupportDeduction;
    private CheckDeduction? DeductionCopy { get; set; }
    private EmployeeDto? Employee { get; set; }
    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }
    /// <summary>
    /// Setting this to either value ends edit mode. Only false also clears the selection; true
    /// changes nothing else, because openness follows the store.
    /// </summary>
    private bool IsOpen
    {
        get => ChildSupportDeductionState.Value.SelectedChildSupportDeduction is not null;
        set
        {
            EditMode = false;
            if (!value) Dispatcher.Dispatch(new SelectChildSupportDeductionAction(null));
        }
    }
    private bool EditMode
    {
        get => DeductionCopy is not null;
        // Turning edit mode on copies the current selection and stays off if nothing is selected.
        // Turning it off discards the copy.
        set => DeductionCopy = value ? Deduction?.Copy() : null;
    }

    public async Task OpenDrawer(CheckDeduction deduction)
    {
        // Deductions of any other type are ignored and leave the drawer as it was.
        if (deduction.Type != CheckDeductionType.ChildSupport) return;
        Dispatcher.Dispatch(new SelectChildSupportDeductionAction(deduction));
        LoadingData = true;
        // This shows the loading state before the employee lookup awaits.
        StateHasChanged();

        // Get Employee from store
        var employee = EmployeeState.Value.SelectedEmployee;
        var employeeFromStore = EmployeeState.Value.Employees?.FirstOrDefault(x => x.CheckEmployeeId == deduction.Employee);

        if (employee?.CheckEmployeeId == deduction.Employee) Employee = employee;
        else if (employeeFromStore is not null) Employee = employeeFromStore;
        else
        {
            // Download employee from API
            var response = await EmployeeQueries.GetByCheckId(deduction.Employee, false, true);
            // If the call fails, Employee keeps any value left from an earlier opening.
            if (response.Succeeded) Employee = response.Data;
        }

        LoadingData = false;
        StateHasChanged();
    }

    private async Task Update()
    {
        if (DeductionCopy is null) return;
        LoadOverlay = true;
        var response = await ChildSupportDeductionCommands.Update(DeductionCopy);
        // On success, closing also drops the edit copy. On failure the copy is kept so the user
        // can retry.
        if (response.Succeeded) IsOpen = false;
        LoadOverlay = false;
    }

    private void ConfirmDelete()
    {
        if (Deduction is null) return;

        var parameters = new DialogParameters
        {
            ["SubmitActionAsync"] = new Func<Task>(Delete),
            ["SubmitColor"] = Color.Error,
            ["Verification"] = Deduction.Id,
            ["ConfirmButtonText"] = "Delete Deduction",
            ["Title"] = "Delete Deduction",
            ["Message1"] = "Confirm deletion",
            ["Message2"] = $"Enter the deduction id below and confirm if you are sure you want to delete deduction for {Deduction.Description}. This action cannot be reversed.",
            ["Message3"] = $"Deduction Id: {Deduction.Id}"
        };
        DialogService.Show<ConfirmDialog>("", parameters);
    }

    private async Task Delete()
    {
        if (Deduction is null) return;
        LoadOverlay = true;
        var response = await ChildSupportDeductionCommands.Delete(Deduction.Id);
        if (response.Succeeded) IsOpen = false;
        LoadOverlay = false;
        // Delete runs as a callback from the dialog, not as this component's own event handler, so
        // Blazor does not re-render the component for it automatically.
        StateHasChanged();
    }
}
