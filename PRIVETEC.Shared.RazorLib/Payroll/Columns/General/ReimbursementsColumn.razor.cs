/*
 * Renders a payroll row cell showing the employee item's total reimbursements as currency, with an
 * add button that asks the parent to open its reimbursement drawer for that item. The cell keeps
 * no state of its own. The amount is read from TableEmployeeItemPayment on each render, and
 * RefreshComponent lets code holding a reference force that render.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.General;

public class ReimbursementsColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public Action<PayrollEmployeeItemDto> OpenManageReimbursementsDrawer { get; set; } = null!;    
    
    private void ManageReimbursements()
    {
	    // Passes the employee item, matching where the displayed total comes from, rather than the
	    // current payment.
	    OpenManageReimbursementsDrawer(TableEmployeeItemPayment.EmployeeItem!);
    }

    /// <summary>
    /// Public so a holder of a component reference can re-render this cell after
    /// GrossReimbursements changes on the shared DTO.
    /// </summary>
    public void RefreshComponent()
    {
	    StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
	    builder.OpenComponent<MudTd>(0);
	    builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(true, false));
	    builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(cell =>
	    {
		    cell.OpenElement(3, "div");
		    cell.AddAttribute(4, "class", "d-flex align-center gap-3");

		    cell.OpenComponent<MudText>(5);
		    cell.AddComponentParameter(6, "Typo", Typo.body1);
		    cell.AddComponentParameter(7, "Class", PayrollCssBuilder.CellInputCss);
		    cell.AddComponentParameter(8, "Style", PayrollCssBuilder.CellPaddingStyle(18.5, 14d));
		    cell.AddComponentParameter(9, "ChildContent", (RenderFragment)(text =>
			    text.AddContent(10, TableEmployeeItemPayment.EmployeeItem!.GrossReimbursements.ToString("C"))));
		    cell.CloseComponent();

		    // The spacer pushes the tooltip button to the far end of the flex row.
		    cell.OpenComponent<MudSpacer>(11);
		    cell.CloseComponent();

		    cell.OpenComponent<MudTooltip>(12);
		    cell.AddComponentParameter(13, "Text", "Add Reimbursement");
		    cell.AddComponentParameter(14, "ChildContent", (RenderFragment)(tooltip =>
		    {
			    tooltip.OpenComponent<MudIconButton>(15);
			    tooltip.AddComponentParameter(16, "Class", "mr-2");
			    tooltip.AddComponentParameter(17, "Icon", Icons.Material.Filled.Add);
			    tooltip.AddComponentParameter(18, "Color", Color.Info);
			    tooltip.AddComponentParameter(19, "Size", Size.Small);
			    tooltip.AddComponentParameter(20, "OnClick",
				    EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ManageReimbursements)));
			    tooltip.CloseComponent();
		    }));
		    cell.CloseComponent();

		    cell.CloseElement();
	    }));
	    builder.CloseComponent();
    }
}
