/*
 * Renders an employee's active status as a small label chip, green when active, followed by a
 * loading overlay. Clicking the chip opens a ConfirmDialog. The dialog's submit action runs
 * ToggleActive, which sends a toggled copy of the employee through EmployeeCommands.Update. When
 * data comes back, it dispatches that data to the Fluxor employee store. The action chosen depends
 * on whether the store currently has a selected employee.
 */
using System.Threading.Tasks;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Employee.Components;

public class EmployeeActiveChip : ComponentBase
{
    [Inject]
    public IDialogService DialogService { get; set; } = null!;
    
    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;

    [Inject]
    public IState<EmployeeState> EmployeeState { get; set; } = null!;

    [Inject]
    public EmployeeCommands EmployeeCommands { get; set; } = null!;

    [Parameter, EditorRequired]
    public EmployeeDto Employee { get; set; } = null!;

    /// <summary>
    /// True only while the update call is pending. It feeds the LoadingOverlay's Loading parameter
    /// on the next render.
    /// </summary>
    private bool LoadOverlay { get; set; }

    /// <summary>
    /// Used as the dialog's second message when the employee is currently active, so it describes
    /// the switch to inactive. _inactiveMessage covers the opposite direction.
    /// </summary>
    private readonly string _activeMessage =
        "By setting the employee's active status to 'Inactive', you will NOT be able to see " +
        "this employee in future payrolls.";
    
    private readonly string _inactiveMessage =
        "By setting the employee's active status to 'Active', you will be able to see " +
        "this employee in future payrolls.";

    /// <summary>
    /// Fixed literal sequence numbers 0 to 9 let the renderer diff the chip and overlay across
    /// renders. A null Employee renders as "Inactive" in the default color.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudChip<string>>(0);
        builder.AddComponentParameter(1, "Color", Employee?.Active ?? false ? Color.Success : Color.Default);
        builder.AddComponentParameter(2, "Label", true);
        builder.AddComponentParameter(3, "Size", Size.Small);
        builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmToggleActive));
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(textBuilder =>
            textBuilder.AddContent(6, Employee?.Active ?? false ? "Active" : "Inactive")));
        builder.CloseComponent();

        builder.AddMarkupContent(7, "\n\n");

        builder.OpenComponent<LoadingOverlay>(8);
        builder.AddComponentParameter(9, "Loading", LoadOverlay);
        builder.CloseComponent();
    }
    
    /// <summary>
    /// Employees with a termination date get no dialog, so clicking their chip does nothing. The
    /// labels name the target state: an active employee sees "Set to Inactive".
    /// </summary>
    private void ConfirmToggleActive()
    {
        if (Employee.TerminationDate != null)
            return;
        
        var parameters = new DialogParameters();
        
        parameters.Add(nameof(ConfirmDialog.SubmitActionAsync), () => ToggleActive());
        parameters.Add(nameof(ConfirmDialog.SubmitColor), Color.Warning);
        parameters.Add(nameof(ConfirmDialog.ConfirmButtonText), "Set to " + (Employee.Active ? "Inactive" : "Active"));
        parameters.Add(nameof(ConfirmDialog.Title), "Toggle Active Status");
        parameters.Add(nameof(ConfirmDialog.Message1), "Set active status to: " + (Employee.Active ? "Inactive" : "Active"));
        parameters.Add(nameof(ConfirmDialog.Message2), Employee.Active ? _activeMessage : _inactiveMessage);
        
        DialogService.Show<ConfirmDialog>("", parameters);
    }
    
    private async Task ToggleActive()
    {
        // Checked again because this runs later, from the dialog's submit action, and reads
        // Employee at that moment.
        if(Employee.TerminationDate != null)
            return;
        
        // The toggle is applied to the result of Employee.Copy(), and that object is what gets
        // sent to Update.
        var copy = Employee.Copy();
        copy.Active = !copy.Active;

        // Calling StateHasChanged on each side of the await shows the overlay while the update is
        // in flight and hides it once the call returns.
        LoadOverlay = true;
        StateHasChanged();
        var response = await EmployeeCommands.Update(copy, showSuccess: true);
        LoadOverlay = false;
        StateHasChanged();
        
        // A null response or null Data leaves the store untouched.
        if (response?.Data == null)
            return;

        // With a selection present, the returned employee becomes the new selection. Otherwise,
        // the list entry whose PublicId matches is replaced by it.
        if (EmployeeState.Value.SelectedEmployee is not null)
        {
            Dispatcher.Dispatch(new SelectEmployeeAction(response.Data));
        }
        else
        {
            var action = new UpdateEmployeesAction(
                EmployeeState.Value.Employees?.Replace(x => x.PublicId == response.Data.PublicId, response.Data));

            Dispatcher.Dispatch(action);
        }
    }
}
