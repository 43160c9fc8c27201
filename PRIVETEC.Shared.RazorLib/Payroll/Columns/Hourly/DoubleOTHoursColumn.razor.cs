/*
 * Renders one editable payroll table cell for double-overtime hours: a MudTd around a
 * nullable-decimal MudNumericField that reads
 * TableEmployeeItemPayment.EmployeePayment.DoubleOvertimeHours and writes edits back to it. Every
 * text change also calls the parent's OnEarningsChanged. For FLSA-exempt employees the field is
 * disabled and the cell gets the exempt styling.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Wage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Hourly;

public class DoubleOTHoursColumn : ComponentBase
{
    /// <summary>
    /// The parent must set this before the first render. IsExempt and the bound value dereference
    /// it, so a missing value throws while rendering.
    /// </summary>
    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;

    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; } = null!;

    /// <summary>
    /// This is recomputed on every render, so a change in exemption status shows on the next
    /// re-render.
    /// </summary>
    private bool IsExempt => TableEmployeeItemPayment.EmployeeItem.FlsaOvertimeExemptionStatus == FlsaOvertimeExemptionStatus.Exempt;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(false, IsExempt));
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudNumericField<decimal?>>(3);
            content.AddComponentParameter(4, "Class", PayrollCssBuilder.CellInputCss);
            content.AddComponentParameter(5, "Disabled", IsExempt);
            content.AddComponentParameter(6, "Variant", Variant.Outlined);
            content.AddComponentParameter(7, "Margin", Margin.None);
            content.AddComponentParameter(8, "HideSpinButtons", true);
            content.AddComponentParameter(9, "Min", (decimal?)0m);
            content.AddComponentParameter(10, "Immediate", true);
            // Immediate makes this fire as the user types. The typed string is dropped because
            // OnEarningsChanged takes no arguments.
            content.AddComponentParameter(11, "TextChanged", EventCallback.Factory.Create<string>(this, OnEarningsChanged));
            content.AddComponentParameter(12, "Value", TableEmployeeItemPayment.EmployeePayment.DoubleOvertimeHours);
            // Clearing the field stores null. Because the callback receiver is this component, it
            // re-renders after each write.
            content.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => TableEmployeeItemPayment.EmployeePayment.DoubleOvertimeHours = value));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
