/*
 * A drawer that shows, edits and deletes one miscellaneous check deduction. Whether it is open is
 * read from the store: it is open while MiscellaneousDeductionState holds a selected deduction,
 * and closing it clears that selection. OpenDrawer selects a deduction and finds its employee.
 * Edits go to a separate copy that reaches the server only through Update. Deleting goes through a
 * confirmation dialog whose submit action calls Delete.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Deduction;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.MiscellaneousDeductionCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.MiscellaneousDeductionCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums.Check;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using MudBlazor.Extensions;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;

namespace PRIVETEC.Shared.RazorLib.Deduction.Drawers;

public partial class ViewMiscellaneousDeductionDrawer : FluxorComponent
{
    [Inject] public IDialogService DialogService { get; set; } = null!;
    [Inject] public IDispatcher Dispatcher { get; set; } = null!;
    [Inject] public IState<MiscellaneousDeductionState> MiscellaneousDeductionState { get; set; } = null!;
    [Inject] public IState<EmployeeState> EmployeeState { get; set; } = null!;
    [Inject] public MiscellaneousDeductionCommands MiscellaneousDeductionCommands { get; set; } = null!;
    [Inject] public EmployeeQueries EmployeeQueries { get; set; } = null!;


    private CheckDeduction? Deduction => MiscellaneousDeductionState.Value.SelectedMiscellaneousDeduction;
    private CheckDeduction? DeductionCopy { get; set; }
    private EmployeeDto? Employee { get; set; }
    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }


    /// <summary>
    /// Any assignment leaves edit mode. Only false changes the store; true has no further effect,
    /// because being open comes only from the selection.
    /// </summary>
    private bool IsOpen
    {
        get => MiscellaneousDeductionState.Value.SelectedMiscellaneousDeduction != null;
        set
        {
            EditMode = false;
            if (!value)
            {
                Dispatcher.Dispatch(new SelectMiscellaneousDeductionAction(null));
            }
        }
    }

    private bool EditMode
    {
        get => DeductionCopy is not null;
        // Turning edit mode on with no selected deduction leaves the copy null, so EditMode still
        // reads false.
        set => DeductionCopy = value ? Deduction?.Copy() : null;
    }


    public async Task OpenDrawer(CheckDeduction deduction)
    {
        var type = deduction.Type;
        // Other deduction types are ignored and the drawer's state is left as it was.
        if (type is not CheckDeductionType.Miscellaneous) return;

        Dispatcher.Dispatch(new SelectMiscellaneousDeductionAction(deduction));

        LoadingData = true;
        // Renders the loading state before the employee lookup awaits.
        StateHasChanged();

        var selectedEmployee = EmployeeState.Value.SelectedEmployee;
        var employeeCache = EmployeeState.Value.Employees?.FirstOrDefault(x => x.CheckEmployeeId == deduction.Employee);
        // The selected employee is tried first, then the cached employee list, and only then the
        // server. On a failed query, Employee keeps its previous value.
        if (selectedEmployee?.CheckEmployeeId == deduction.Employee)
        {
            Employee = selectedEmployee;
        }
        else if (employeeCache is not null)
        {
            Employee = employeeCache;
        }
        else
        {
            var employeeResult = await EmployeeQueries.GetByCheckId(deduction.Employee, false, true);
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
        if (DeductionCopy is null) return;
        LoadOverlay = true;
        // Sends the edited copy. On success, closing clears both the selection and the copy. On
        // failure the drawer stays open in edit mode with the copy intact.
        var updateResult = await MiscellaneousDeductionCommands.Update(DeductionCopy);
        if (updateResult.Succeeded)
        {
            IsOpen = false;
        }

        LoadOverlay = false;
    }


    private void ConfirmDelete()
    {
        if (Deduction is null) return;

        // The dialog asks the user to type the deduction id, which is passed as Verification, and
        // calls Delete when the user submits.
        var parameters = new DialogParameters
        {
            {"SubmitActionAsync", new Func<Task>(Delete)},
            {"SubmitColor", Color.Error},
            {"Verification", Deduction.Id},
            {"ConfirmButtonText", "Delete Deduction"},
            {"Title", "Delete Deduction"},
            {"Message1", "Confirm deletion"},
            {"Message2", $"Enter the deduction id below and confirm if you are sure you want to delete deduction for " +
                         $"{Deduction.Description}. This action cannot be reversed."},
            {"Message3", $"Deduction Id: {Deduction.Id}"}
        };

        DialogService.Show<ConfirmDialog>("", parameters);
    }


    private async Task Delete()
    {
        if (Deduction is null) return;
        LoadOverlay = true;

        // The stored deduction is deleted, not the edit copy.
        var deleteResult = await MiscellaneousDeductionCommands.Delete(Deduction.Id);
        if (deleteResult.Succeeded)
        {
            IsOpen = false;
        }

        LoadOverlay = false;
        // Delete runs as the dialog's callback rather than from this component's own event
        // handler, so it asks for a re-render itself.
        StateHasChanged();
    }
}
