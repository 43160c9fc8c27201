/*
 * Renders one editable payroll cell for PTO hours, a MudTd wrapping a nullable-decimal
 * MudNumericField bound to TableEmployeeItemPayment.EmployeePayment.PtoHours. Edits are written
 * back to that object, and each text change calls the parent's OnEarningsChanged. Unlike the
 * overtime columns, it ignores exemption status and is never disabled.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.Payroll.Payroll;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Hourly;

public class PTOHoursColumn : ComponentBase
{
	[Parameter, EditorRequired]
	public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;

    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTd>(0);
        // Both flags are false because this cell never uses exempt styling.
        builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(false, false));
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudNumericField<decimal?>>(3);
            content.AddComponentParameter(4, "Class", PayrollCssBuilder.CellInputCss);
            // Always editable, whatever the employee's FLSA status.
            content.AddComponentParameter(5, "Disabled", false);
            content.AddComponentParameter(6, "Variant", Variant.Outlined);
            content.AddComponentParameter(7, "Margin", Margin.None);
            content.AddComponentParameter(8, "HideSpinButtons", true);
            content.AddComponentParameter(9, "Min", (decimal?)0m);
            content.AddComponentParameter(10, "Immediate", true);
            // Runs on every keystroke (Immediate is true) so the parent can recompute earnings
            // while typing.
            content.AddComponentParameter(11, "TextChanged", EventCallback.Factory.Create<string>(this, OnEarningsChanged));
            content.AddComponentParameter(12, "Value", TableEmployeeItemPayment.EmployeePayment.PtoHours);
            // The receiver is this component, so it re-renders after the model is updated.
            content.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => TableEmployeeItemPayment.EmployeePayment.PtoHours = value));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
