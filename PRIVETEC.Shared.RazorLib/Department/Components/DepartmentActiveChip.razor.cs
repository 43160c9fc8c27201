/*
 * Renders a small chip that shows whether a department is Active or Inactive. Clicking the chip
 * opens a confirmation dialog. The dialog's submit action flips the flag on a copy of the
 * department and sends that copy through the department update command. The loading overlay
 * rendered after the chip follows a private flag that stays raised while the update runs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Department;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;

namespace PRIVETEC.Shared.RazorLib.Department.Components;

public class DepartmentActiveChip: ComponentBase
{
    [Inject] public IDialogService DialogService { get; set; } = default!;
    [Inject] public DepartmentCommands DepartmentCommands { get; set; } = default!;

    [Parameter, EditorRequired] public DepartmentDto Department { get; set; } = default!;

    private bool LoadOverlay { get; set; } = false;

    private readonly string _activeMessage = "By setting the department's active status to 'Inactive', you will NOT be able to use " +
        "this department in future payrolls.";
    private readonly string _inactiveMessage = "By setting the department's active status to 'Active', you will be able to use " +
        "this department in future payrolls.";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudChip<string>>(0);
        // A null Department counts as inactive here, so it gets the default colour and the
        // 'Inactive' label.
        builder.AddComponentParameter(1, "Color", Department?.Active ?? false ? Color.Success : Color.Default);
        builder.AddComponentParameter(2, "Label", true);
        builder.AddComponentParameter(3, "Size", Size.Small);
        builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmToggleActive));
        builder.AddAttribute(5, "ChildContent", new RenderFragment(content =>
            content.AddContent(6, Department?.Active ?? false ? "Active" : "Inactive")));
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(8);
        builder.AddComponentParameter(9, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void ConfirmToggleActive()
    {
        DialogParameters parameters = [];
        // The dialog gets ToggleActive as its submit action, so the update runs only when the user
        // confirms. The button text and both messages describe the opposite of the current Active
        // value: an active department yields 'Set to Inactive' and the warning that it can no
        // longer be used in future payrolls.
        parameters.Add("SubmitActionAsync", new Func<Task>(ToggleActive));
        parameters.Add("SubmitColor", Color.Warning);
        parameters.Add("ConfirmButtonText", "Set to " + (Department.Active ? "Inactive" : "Active"));
        parameters.Add("Title", "Toggle Active Status");
        parameters.Add("Message1", "Set active status to: " + (Department.Active ? "Inactive" : "Active"));
        parameters.Add("Message2", Department.Active ? _activeMessage : _inactiveMessage);

        DialogService.Show<ConfirmDialog>("", parameters);
    }

    private async Task ToggleActive()
    {
        // The copy is edited instead of the bound parameter, so the parameter object itself is not
        // modified by this method.
        DepartmentDto department = Department.Copy();
        department.Active = !department.Active;

        LoadOverlay = true;
        await DepartmentCommands.Update(department, true, true);
        LoadOverlay = false;
        // ToggleActive is called by the dialog rather than through an event callback of this
        // component, so a re-render is requested explicitly after the overlay flag is cleared.
        StateHasChanged();
    }
}
