/*
 * Renders one payroll row cell that shows the current payment's gross earnings as currency. The
 * value is read from the shared row object on every render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.Payroll.Payroll;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.General;

public class GrossPayColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;

    /// <summary>
    /// Public so that code holding a reference to this component can re-render just this cell after
    /// GrossEarnings changes on the shared DTO.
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
		    cell.OpenComponent<MudText>(3);
		    cell.AddComponentParameter(4, "Typo", Typo.body1);
		    cell.AddComponentParameter(5, "Class", PayrollCssBuilder.CellInputCss);
		    cell.AddComponentParameter(6, "Style", PayrollCssBuilder.CellPaddingStyle(18.5, 14d));
		    cell.AddComponentParameter(7, "ChildContent", (RenderFragment)(text =>
			    text.AddContent(8, TableEmployeeItemPayment.EmployeePayment!.GrossEarnings.ToString("C"))));
		    cell.CloseComponent();
	    }));
	    builder.CloseComponent();
    }
}
