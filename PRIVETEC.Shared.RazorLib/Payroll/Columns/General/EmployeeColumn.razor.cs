/*
 * Renders the sticky first cell of a payroll row: an action menu next to the employee's name, with
 * a loading overlay inside the cell. Most menu entries delegate to the parent through
 * OpenAggregatedEarningDetails, OpenManageReimbursementsDrawer, RefreshPayment and
 * EarningsUpdated. Remove Employee instead opens a ConfirmDialog whose submit action calls
 * EmployeeItemCommands.Remove. DarkMode arrives as a named cascading value and only feeds the cell
 * style. LoadOverlay is toggled around the removal so the overlay shows while the command runs.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.General;

public class EmployeeColumn : ComponentBase
{
    [Inject]
    public IDialogService DialogService { get; set; } = null!;
    
    [Inject]
    public EmployeeItemCommands EmployeeItemCommands { get; set; } = null!;
    
    /// <summary>
    /// Bound by name, so an ancestor must cascade a bool named DarkMode. If no ancestor does, the
    /// value stays false.
    /// </summary>
    [CascadingParameter(Name = "DarkMode")]
    public bool DarkMode { get; set; }
    
    [Parameter, EditorRequired]
    public Action EarningsUpdated { get; set; } = null!;
    
    /// <summary>
    /// Receives the PublicId of the payment whose wage was just reloaded.
    /// </summary>
    [Parameter, EditorRequired]
    public Action<Guid> RefreshPayment { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public Func<PayrollEmployeeItemDto, PayrollEmployeePaymentDto, Task> OpenAggregatedEarningDetails { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public Action<PayrollEmployeeItemDto> OpenManageReimbursementsDrawer { get; set; } = null!;

    [Parameter, EditorRequired] 
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;
    
    private bool LoadOverlay { get; set; } = false;
    
    private void OpenReimbursementsDrawer()
    {
	    // Passes the employee item rather than the current payment.
	    OpenManageReimbursementsDrawer(TableEmployeeItemPayment.EmployeeItem!);
    }
    
    private async Task ViewPayment()
    {
	    await OpenAggregatedEarningDetails.Invoke(TableEmployeeItemPayment.EmployeeItem!, TableEmployeeItemPayment.EmployeePayment!);
    }

    private void LoadWageInformation()
    {
	    // The order matters. The item's wage data is reloaded from the payment first, then the
	    // parent refreshes that payment by PublicId, and only then are the earnings totals
	    // updated.
	    TableEmployeeItemPayment.EmployeeItem!.LoadWageInformation(TableEmployeeItemPayment.EmployeePayment!);
	    RefreshPayment(TableEmployeeItemPayment.EmployeePayment!.PublicId);
        EarningsUpdated();
    }
    
    private async Task RemoveEmployeeItem()
    {
	    LoadOverlay = true;
	    // Runs as the dialog's submit action rather than as an event bound to this component, so
	    // explicit renders are needed to show the overlay before the await and clear it
	    // afterwards.
	    StateHasChanged();

	    await EmployeeItemCommands.Remove(TableEmployeeItemPayment.EmployeeItem!.PublicId, true, true);

	    LoadOverlay = false;
	    StateHasChanged();
    }
    
    private void DeleteItemConfirm()
    {
	    // Parameter keys must match ConfirmDialog's parameter names. Verification is the name
	    // Message2 asks the user to type, and Employee must be non-null because of the
	    // null-forgiving dereference.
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
	    
	    // RemoveEmployeeItem is reachable only through SubmitActionAsync, so nothing is removed
	    // unless the dialog invokes it.
	    DialogService.Show<ConfirmDialog>("", parameters);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
	    builder.OpenComponent<MudTd>(0);
	    builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(true, false));
	    // The style is recomputed on each render from the cascaded DarkMode, so a change in that
	    // value restyles the cell.
	    builder.AddComponentParameter(2, "Style", PayrollCssBuilder.StickyCellStyle(DarkMode));
	    builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(cell =>
	    {
		    cell.OpenElement(4, "div");
		    cell.AddAttribute(5, "class", PayrollCssBuilder.CellInputCss);
		    cell.AddAttribute(6, "style", PayrollCssBuilder.CellPaddingStyle(12d, 14d));

		    // An inner flex row puts the menu and the name side by side. The two CloseElement
		    // calls below close this div and then the outer one.
		    cell.OpenElement(7, "div");
		    cell.AddAttribute(8, "class", "d-flex align-center gap-3");

		    cell.OpenComponent<MudMenu>(9);
		    cell.AddComponentParameter(10, "ActivationEvent", MouseEvent.LeftClick);
		    cell.AddComponentParameter(11, "Icon", Icons.Material.Filled.Menu);
		    cell.AddComponentParameter(12, "Color", Color.Info);
		    cell.AddComponentParameter(13, "Size", Size.Small);
		    cell.AddComponentParameter(14, "ChildContent", (RenderFragment)(menu =>
		    {
			    menu.OpenComponent<MudMenuItem>(15);
			    menu.AddComponentParameter(16, "OnClick",
				    EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(ViewPayment)));
			    menu.AddComponentParameter(17, "ChildContent", (RenderFragment)(item => item.AddContent(18, "View Details")));
			    menu.CloseComponent();

			    menu.OpenComponent<MudMenuItem>(19);
			    menu.AddComponentParameter(20, "OnClick",
				    EventCallback.Factory.Create<MouseEventArgs>(this, new Action(OpenReimbursementsDrawer)));
			    menu.AddComponentParameter(21, "ChildContent", (RenderFragment)(item => item.AddContent(22, "Reimbursements")));
			    menu.CloseComponent();

			    menu.OpenComponent<MudMenuItem>(23);
			    menu.AddComponentParameter(24, "OnClick",
				    EventCallback.Factory.Create<MouseEventArgs>(this, new Action(LoadWageInformation)));
			    menu.AddComponentParameter(25, "ChildContent", (RenderFragment)(item => item.AddContent(26, "Update Wage")));
			    menu.CloseComponent();

			    menu.OpenComponent<MudMenuItem>(27);
			    menu.AddComponentParameter(28, "OnClick",
				    EventCallback.Factory.Create<MouseEventArgs>(this, new Action(DeleteItemConfirm)));
			    menu.AddComponentParameter(29, "ChildContent", (RenderFragment)(item => item.AddContent(30, "Remove Employee")));
			    menu.CloseComponent();
		    }));
		    cell.CloseComponent();

		    cell.OpenComponent<MudText>(31);
		    cell.AddComponentParameter(32, "Style", "white-space: nowrap;");
		    cell.AddComponentParameter(33, "Typo", Typo.body1);
		    cell.AddComponentParameter(34, "ChildContent", (RenderFragment)(text =>
			    text.AddContent(35, TableEmployeeItemPayment.EmployeeItem!.Employee?.Name)));
		    cell.CloseComponent();

		    cell.CloseElement();
		    cell.CloseElement();

		    // Added inside the cell content after both divs close, so the overlay belongs to this
		    // cell.
		    cell.OpenComponent<LoadingOverlay>(36);
		    cell.AddComponentParameter(37, "Loading", LoadOverlay);
		    cell.CloseComponent();
	    }));
	    builder.CloseComponent();
    }
}
