/*
 * Shows a payroll's details card and sends its three actions: edit, preview and delete. Preview
 * first checks the payroll's warnings validation and opens the errors drawer instead of continuing
 * if it fails. Otherwise it saves employee items, then contractor items, and opens the preview
 * page only if both saves succeed. Delete goes through a confirmation dialog that calls back into
 * Delete. LoadOverlay covers the card while saves or deletion run.
 */
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Payroll.Drawers;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using PRIVETEC.Shared.RazorLib.Utilities.Chips;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Components;

public partial class PayrollDetailsCard : ComponentBase
{
    private EditPayrollDrawer _editPayrollDrawer = null!;
    private PayrollErrorsDrawer _payrollErrorsDrawer = null!;

    [Inject] public NavigationManager NavigationManager { get; set; } = null!;
    [Inject] public PayrollCommands PayrollCommands { get; set; } = null!;
    [Inject] public EmployeeItemCommands EmployeeItemCommands { get; set; } = null!;
    [Inject] public ContractorItemCommands ContractorItemCommands { get; set; } = null!;
    [Inject] public IDialogService DialogService { get; set; } = null!;

    [CascadingParameter] [EditorRequired] private PayrollDto Payroll { get; set; } = null!;
    [CascadingParameter] [EditorRequired] public List<EmployeeTimesheetModel> EmployeeTimesheets { get; set; } = null!;

    [Parameter] [EditorRequired] public Func<Task> LoadTimesheets { get; set; } = null!;
    [Parameter] [EditorRequired] public Action PayrollUpdated { get; set; } = null!;

    private bool LoadOverlay { get; set; }

    /// <summary>
    /// The null-conditional call means nothing opens if the drawer reference was never assigned.
    /// </summary>
    private void Edit() => _editPayrollDrawer?.OpenDrawer();

    private async Task Preview()
    {
        // Preview only continues when there are no warnings; otherwise the user sees the errors
        // drawer.
        if (!Payroll.WarningsValidationResult.IsValid)
        {
            _payrollErrorsDrawer.OpenDrawer();
            return;
        }

        await ContinuePreview();
    }

    private async Task ContinuePreview()
    {
        LoadOverlay = true;
        // Re-rendering here shows the overlay before the awaited saves begin.
        StateHasChanged();

        var employeeResponse = await EmployeeItemCommands.Update();
        // The contractor save runs even when the employee save failed, because both responses are
        // checked together afterwards.
        var contractorResponse = await ContractorItemCommands.Update();

        if (employeeResponse.Succeeded && contractorResponse.Succeeded)
        {
            NavigationManager.NavigateTo(PayrollRoutes.PayrollPreview(Payroll.CheckPayrollId).Url);
        }

        // The overlay is cleared whether or not the saves succeeded, so a failure leaves the user
        // on this card.
        LoadOverlay = false;
        StateHasChanged();
    }

    private void DeleteConfirm()
    {
        // The dialog reads these parameters by name, and the user must enter the CheckPayrollId
        // passed as Verification before SubmitActionAsync runs Delete.
        var parameters = new DialogParameters
        {
            { "SubmitActionAsync", new Func<Task>(Delete) },
            { "SubmitColor", Color.Error },
            { "Verification", Payroll.CheckPayrollId },
            { "ConfirmButtonText", "Delete Payroll" },
            { "Title", "Delete Payroll" },
            { "Message1", "Confirm deletion" },
            {
                "Message2",
                $"Enter the payroll id below and confirm if you are sure you want to delete payroll " +
                $"for {Payroll.Payday.ToString("dddd, MMM dd, yyyy")}. " +
                $"This action cannot be reversed."
            },
            { "Message3", "Payroll Id: " + Payroll.CheckPayrollId }
        };

        DialogService.Show<ConfirmDialog>("", parameters);
    }

    private async Task Delete()
    {
        LoadOverlay = true;

        var response = await PayrollCommands.Delete();

        // On failure the user stays on the card and only the overlay flag is reset.
        if (response.Succeeded)
        {
            NavigationManager.NavigateTo(PayrollRoutes.Home.Url);
        }

        LoadOverlay = false;
    }
}
