/*
 * Renders a payroll table cell with a left-click menu of actions for one employee payment row,
 * plus a loading overlay shown while a removal runs. The view and wage entries call back into the
 * parent through the OpenAggregatedEarningDetails, RefreshPayment and OnEarningsUpdated delegates.
 * The removal entries open a confirmation dialog whose submit action runs EmployeeItemCommands or
 * EmployeePaymentCommands. Which removal the menu offers depends on how many payments the employee
 * item holds, and LoadOverlay is the only local state, toggled around each removal command.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using MudBlazor;
using PRIVETEC.Shared.Payroll.Payroll;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.General;

public class AdvancedOptionsColumn : ComponentBase
{    
    [Inject]
    public IDialogService DialogService { get; set; } = null!;

    [Inject]
    public EmployeeItemCommands EmployeeItemCommands { get; set; } = null!;
    [Inject]
    public EmployeePaymentCommands EmployeePaymentCommands { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public Action OnEarningsUpdated { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public Action RefreshPayment { get; set; } = null!;

    [Parameter, EditorRequired]
    public Func<PayrollEmployeeItemDto, PayrollEmployeePaymentDto, Task> OpenAggregatedEarningDetails { get; set; } = null!;    

    [Parameter, EditorRequired] 
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;
    
    /// <summary>
    /// Set only while a removal command is awaited; BuildRenderTree passes it to LoadingOverlay on
    /// each render.
    /// </summary>
    private bool LoadOverlay { get; set; } = false;
    
    private async Task RemoveEmployeeItem()
    {
	    LoadOverlay = true;

	    // Uses the employee item's PublicId, so this removes the item as a whole rather than only
	    // the payment shown in this row.
	    await EmployeeItemCommands.Remove(TableEmployeeItemPayment.EmployeeItem!.PublicId, true, true);

	    LoadOverlay = false;
    }

    private async Task RemoveEmployeePayment()
    {
	    LoadOverlay = true;
	    // This method runs as the dialog's submit action, not as an event callback bound to this
	    // component, so a render must be requested here for the overlay to appear before the
	    // await.
	    StateHasChanged();
        
	    var employeePayment = TableEmployeeItemPayment.EmployeePayment.PublicId;
		    
	    await EmployeePaymentCommands.Delete(employeePayment, true, true);

        LoadOverlay = false;
        // A second explicit render is needed to hide the overlay, for the same reason as above.
        StateHasChanged();
    }

    private void DeleteItemConfirm()
    {
	    // The keys are matched by name against ConfirmDialog's parameters. Verification carries
	    // the employee's name, which Message2 asks the user to type. Employee must be non-null
	    // here, because the null-forgiving dereference throws otherwise.
	    var parameters = new DialogParameters
	    {
		    { "SubmitActionAsync", new Func<Task>(RemoveEmployeeItem) },
		    { "SubmitColor", Color.Error },
		    { "Verification", TableEmployeeItemPayment.EmployeeItem!.Employee!.Name },
		    { "ConfirmButtonText", "Remove Employee" },
		    { "Title", "Remove Employee" },
		    { "Message1", "Confirm removal" },
		    { "Message2", "Enter the employee's name and confirm you are sure you want to remove them from this payroll" },
		    { "Message3", "Employee: " + TableEmployeeItemPayment.EmployeeItem.Employee.Name }
	    };
	    
	    // The title argument is empty because Title is passed as a dialog parameter.
	    // RemoveEmployeeItem is referenced only through SubmitActionAsync, so nothing is removed
	    // unless the dialog invokes it.
	    DialogService.Show<ConfirmDialog>("", parameters);
    }
    
    private void DeletePaymentConfirm()
    {
	    // Same dialog setup as DeleteItemConfirm, but the submit action deletes only by the
	    // current EmployeePayment's PublicId.
	    var parameters = new DialogParameters
	    {
		    { "SubmitActionAsync", new Func<Task>(RemoveEmployeePayment) },
		    { "SubmitColor", Color.Error },
		    { "Verification", TableEmployeeItemPayment.EmployeeItem!.Employee!.Name },
		    { "ConfirmButtonText", "Remove Payment" },
		    { "Title", "Remove Payment" },
		    { "Message1", "Confirm removal" },
		    { "Message2", "Enter the employee's name and confirm you are sure you want to remove this payment from the payroll" },
		    { "Message3", "Employee: " + TableEmployeeItemPayment.EmployeeItem.Employee.Name }
	    };
	    
	    DialogService.Show<ConfirmDialog>("", parameters);
    }

    private void LoadWageInformation()
    {
	    // Updates the shared DTOs in place, then notifies the parent through RefreshPayment and
	    // OnEarningsUpdated, since this component renders only its own cell.
	    TableEmployeeItemPayment.EmployeeItem!.LoadWageInformation(TableEmployeeItemPayment.EmployeePayment!);
            RefreshPayment.Invoke();
	        OnEarningsUpdated.Invoke();
    }
		
    private async Task ViewPayment()
    {
		    // Hands both DTOs to the parent's details view. The task is awaited, so the
		    // EventCallback re-renders this component after it completes.
		    await OpenAggregatedEarningDetails.Invoke(TableEmployeeItemPayment.EmployeeItem!, TableEmployeeItemPayment.EmployeePayment!);
    }

    /// <summary>
    /// Sequence numbers are fixed literals so Blazor's diffing can match frames between renders.
    /// They must stay unique and increasing in source order, including inside the nested fragments.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
	    builder.OpenComponent<MudTd>(0);
	    builder.AddComponentParameter(1, "Class", PayrollCssBuilder.SmallCellCss(false));
	    builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(cell =>
	    {
		    cell.OpenElement(3, "div");
		    cell.AddAttribute(4, "class", PayrollCssBuilder.CellInputCss);
		    cell.AddAttribute(5, "style", PayrollCssBuilder.CellPaddingStyle(12d, 14d));

		    cell.OpenComponent<MudMenu>(6);
		    cell.AddComponentParameter(7, "ActivationEvent", MouseEvent.LeftClick);
		    cell.AddComponentParameter(8, "Icon", Icons.Material.Filled.Menu);
		    cell.AddComponentParameter(9, "ChildContent", (RenderFragment)(menu =>
		    {
			    menu.OpenComponent<MudMenuItem>(10);
			    menu.AddComponentParameter(11, "OnClick",
				    EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(ViewPayment)));
			    menu.AddComponentParameter(12, "ChildContent", (RenderFragment)(item => item.AddContent(13, "View Details")));
			    menu.CloseComponent();

			    menu.OpenComponent<MudMenuItem>(14);
			    menu.AddComponentParameter(15, "OnClick",
				    EventCallback.Factory.Create<MouseEventArgs>(this, new Action(LoadWageInformation)));
			    menu.AddComponentParameter(16, "ChildContent", (RenderFragment)(item => item.AddContent(17, "Update Wage")));
			    menu.CloseComponent();

			    // Counted on every render, so the removal entry follows the current number of
			    // payments. With 3 payments it shows the payment-only removal via
			    // DeletePaymentConfirm. With exactly 1, the same "Remove Payment" label opens
			    // DeleteItemConfirm, which removes the whole employee item. With 0, no removal
			    // entry is rendered.
			    var paymentCount = TableEmployeeItemPayment.EmployeeItem!.Payments.Count();

			    if (paymentCount > 1)
			    {
				    menu.OpenComponent<MudMenuItem>(18);
				    menu.AddComponentParameter(19, "OnClick",
					    EventCallback.Factory.Create<MouseEventArgs>(this, new Action(DeletePaymentConfirm)));
				    menu.AddComponentParameter(20, "ChildContent", (RenderFragment)(item => item.AddContent(21, "Remove Payment")));
				    menu.CloseComponent();
			    }
			    else if (paymentCount == 1)
			    {
				    menu.OpenComponent<MudMenuItem>(22);
				    menu.AddComponentParameter(23, "OnClick",
					    EventCallback.Factory.Create<MouseEventArgs>(this, new Action(DeleteItemConfirm)));
				    menu.AddComponentParameter(24, "ChildContent", (RenderFragment)(item => item.AddContent(25, "Remove Payment")));
				    menu.CloseComponent();
			    }
		    }));
		    cell.CloseComponent();

		    cell.CloseElement();
	    }));
	    builder.CloseComponent();

	    // Rendered after the MudTd rather than inside it, and shown or hidden by LoadOverlay.
	    builder.OpenComponent<LoadingOverlay>(26);
	    builder.AddComponentParameter(27, "Loading", LoadOverlay);
	    builder.CloseComponent();
    }
}
