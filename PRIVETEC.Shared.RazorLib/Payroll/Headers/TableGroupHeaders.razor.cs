/*
 * Renders the group header for one payroll employee item and turns its buttons into calls on
 * injected command services or on callbacks supplied by the parent. When initialized, the
 * component adds itself to a list owned by the parent, so the parent can later call
 * RefreshComponent to re-render it. Adding a payment and removing the employee both show a loading
 * overlay while the awaited command runs. Removal only runs from the confirmation dialog's submit
 * action.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Headers;

public partial class TableGroupHeaders : ComponentBase
{
    [Inject]
    public IDialogService DialogService { get; set; } = null!;

    [Inject]
    public EmployeeItemCommands EmployeeItemCommands { get; set; } = null!;
    
    [Inject]
    public EmployeePaymentCommands EmployeePaymentCommands { get; set; } = null!;

    [CascadingParameter(Name = "DarkMode")]
    public bool DarkMode { get; set; }

    [CascadingParameter, EditorRequired]
    public PayrollDto Payroll { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public List<TableGroupHeaders> TableHeaders { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public Func<PayrollEmployeeItemDto, Task> OpenEmployeeItemDetails { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public Action<PayrollEmployeeItemDto> OpenManageReimbursementsDrawer { get; set; } = null!;

    [Parameter, EditorRequired]
    public PayrollEmployeeItemDto EmployeeItem { get; set; } = null!;
    
    public bool LoadOverlay { get; set; }

    protected override void OnInitialized()
    {
        // Registering in the parent's list gives the parent a reference to this instance, so
        // TableHeaders must be non-null before initialization.
        TableHeaders.Add(this);
        base.OnInitialized();
    }

    public void RefreshComponent()
    {
        StateHasChanged();
    }

    private void OpenReimbursementsDrawer()
    {
        OpenManageReimbursementsDrawer.Invoke(EmployeeItem);
    }
    
    private async Task AddEmployeePayment()
    {
        LoadOverlay = true;
        // Re-rendering before the await lets the overlay appear while the command is still
        // running.
        StateHasChanged();
        var request = new AddEmployeePaymentRequest(EmployeeItem.PublicId);
        await EmployeePaymentCommands.Add(request, true, true);
        LoadOverlay = false;
        StateHasChanged();
    }

    private async Task RemoveEmployeeItem()
    {
        LoadOverlay = true;
        StateHasChanged();
        await EmployeeItemCommands.Remove(EmployeeItem.PublicId, true, true);
        LoadOverlay = false;
        StateHasChanged();
    }
    
    private void DeleteConfirm()
    {
        // RemoveEmployeeItem is passed as the dialog's submit action, and the employee's name goes
        // in Verification, which matches the prompt in Message2.
        DialogParameters parameters = new()
        {
            { nameof(ConfirmDialog.SubmitActionAsync), new Func<Task>(RemoveEmployeeItem) },
            { nameof(ConfirmDialog.SubmitColor), Color.Error },
            { nameof(ConfirmDialog.Verification), EmployeeItem.Employee.Name },
            { nameof(ConfirmDialog.ConfirmButtonText), "Remove Employee" },
            { nameof(ConfirmDialog.Title), "Remove Employee" },
            { nameof(ConfirmDialog.Message1), "Confirm removal" },
            { nameof(ConfirmDialog.Message2), "Enter the employee's name and confirm you are sure you want to remove them from this payroll" },
            { nameof(ConfirmDialog.Message3), $"Employee: {EmployeeItem.Employee.Name}" }
        };

        // The title argument is empty because the heading is passed through the Title parameter
        // instead.
        DialogService.Show<ConfirmDialog>(string.Empty, parameters);
    }
    
    private async Task ViewPayment()
    {
        await OpenEmployeeItemDetails.Invoke(EmployeeItem);
    }

    /// <summary>
    /// The column count grows with the earning codes, so 3 hourly and 2 non-hourly codes give 3 + 2
    /// + 21 = 26.
    /// </summary>
    private int ColSpan => Payroll.EarningCodes.AllowedHourlyEarningCodes().Count() +
                           Payroll.EarningCodes.AllowedNonHourlyEarningCodes().Count() + 21;

    private void ManageReimbursements()
    {
        // This invokes the same parent callback as OpenReimbursementsDrawer.
        OpenManageReimbursementsDrawer.Invoke(EmployeeItem);
    }
}
