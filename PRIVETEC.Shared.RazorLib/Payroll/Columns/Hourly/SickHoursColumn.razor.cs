/*
 * Renders one editable payroll table cell for sick hours. A nullable-decimal MudNumericField
 * inside a MudTd reads TableEmployeeItemPayment.EmployeePayment.SickHours and writes changes back
 * to it. Every text change also invokes the parent's OnEarningsChanged. The field is always
 * enabled and does not depend on exemption status.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Hourly;

public class SickHoursColumn : ComponentBase
{
    /// <summary>
    /// Required and dereferenced during rendering. If the parent omits it, rendering throws.
    /// </summary>
    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;

    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(false, false));
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudNumericField<decimal?>>(3);
            content.AddComponentParameter(4, "Class", PayrollCssBuilder.CellInputCss);
            // Always enabled, matching the PTO column rather than the overtime ones.
            content.AddComponentParameter(5, "Disabled", false);
            content.AddComponentParameter(6, "Variant", Variant.Outlined);
            content.AddComponentParameter(7, "Margin", Margin.None);
            content.AddComponentParameter(8, "HideSpinButtons", true);
            content.AddComponentParameter(9, "Min", (decimal?)0m);
            content.AddComponentParameter(10, "Immediate", true);
            // The text argument is discarded. Only the notification reaches OnEarningsChanged.
            content.AddComponentParameter(11, "TextChanged", EventCallback.Factory.Create<string>(this, OnEarningsChanged));
            content.AddComponentParameter(12, "Value", TableEmployeeItemPayment.EmployeePayment.SickHours);
            // Writes into the shared EmployeePayment object, then re-renders this component.
            content.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => TableEmployeeItemPayment.EmployeePayment.SickHours = value));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
