/*
 * A drawer for managing one payroll employee's reimbursements: a parent opens it by passing an
 * employee item to OpenDrawer, and the drawer stays open while that item is set. Adding and
 * removing go through EmployeeReimbursementCommands, with a loading overlay shown for the duration
 * of each call. Removal takes two steps: DeleteConfirm records the chosen reimbursement and opens
 * a ConfirmDialog, whose submit action then runs RemoveReimbursement.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;

namespace PRIVETEC.Shared.RazorLib.Payroll.Drawers;

public partial class ManageEmployeeReimbursementsDrawer : ComponentBase
{
    [Inject]
    public IDialogService DialogService { get; set; } = null!;

    [Inject]
    public EmployeeReimbursementCommands EmployeeReimbursementCommands { get; set; } = null!;

    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; } = null!;

    private PayrollEmployeeItemDto? EmployeeItem { get; set; }

    private PayrollEmployeeReimbursementDto? SelectedReimbursement { get; set; }

    private bool LoadOverlay { get; set; }

    // Computed property for the Drawer's bool parameter.
    private bool IsOpen
    {
        get => EmployeeItem is not null;
        // Setting true keeps the current item, so the drawer cannot open without one; setting
        // false, as when the drawer closes itself, clears the item.
        set => EmployeeItem = value ? EmployeeItem : null;
    }

    public void OpenDrawer(PayrollEmployeeItemDto employeeItem)
    {
        EmployeeItem = employeeItem;
        // OpenDrawer is called from outside through a component reference, so the re-render has to
        // be requested explicitly.
        StateHasChanged();
    }

    private async Task AddReimbursement()
    {
        if (EmployeeItem is null)
            return;

        // The overlay is rendered before the await so that it shows while the command runs.
        LoadOverlay = true;
        StateHasChanged();

        var request = new AddEmployeeReimbursementRequest(
            EmployeeItem.PublicId
        );

        await EmployeeReimbursementCommands.Add(
            request,
            showSuccess: true,
            updateState: true
        );

        LoadOverlay = false;
        
        StateHasChanged();
    }

    private async Task RemoveReimbursement()
    {
        if (SelectedReimbursement is null)
            return;

        LoadOverlay = true;
        StateHasChanged();

        await EmployeeReimbursementCommands.Remove(
            SelectedReimbursement.PublicId,
            showSuccess: true,
            updateState: true
        );

        // The selection is cleared after removal so that a later confirmation starts fresh.
        SelectedReimbursement = null;
        LoadOverlay = false;
        
        StateHasChanged();
    }

    private void DeleteConfirm(PayrollEmployeeReimbursementDto employeeReimbursement)
    {
        // The selection is stored before the dialog opens because RemoveReimbursement reads it
        // when the dialog is submitted.
        SelectedReimbursement = employeeReimbursement;

        if (EmployeeItem is null)
            return;
        
        // Verification holds the employee's name, which the user must type before the removal is
        // confirmed.
        var parameters = new DialogParameters
        {
            { nameof(ConfirmDialog.SubmitActionAsync), RemoveReimbursement },
            { nameof(ConfirmDialog.SubmitColor), Color.Error },
            { nameof(ConfirmDialog.Verification), EmployeeItem.Employee.Name },
            { nameof(ConfirmDialog.ConfirmButtonText), "Remove Reimbursement" },
            { nameof(ConfirmDialog.Title), "Remove Reimbursement" },
            { nameof(ConfirmDialog.Message1), "Confirm removal" },
            { nameof(ConfirmDialog.Message2), "Enter the employee's name and confirm you are sure you want to remove this reimbursement from this payroll" },
            { nameof(ConfirmDialog.Message3), "Employee: " + EmployeeItem.Employee.Name }
        };

        DialogService.Show<ConfirmDialog>(string.Empty, parameters);
    }
}
