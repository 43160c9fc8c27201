/*
 * Renders one editable payroll cell for paid holiday hours, a MudTd holding a nullable-decimal
 * MudNumericField bound by hand to TableEmployeeItemPayment.EmployeePayment.PaidHolidayHours. Each
 * edit writes straight into that model object and notifies the parent through OnEarningsChanged.
 * The field is disabled for FLSA-exempt employees.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Wage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Hourly;

public class HolidayHoursColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;

    /// <summary>
    /// The parent's hook for recomputing earnings. It is wrapped as a string EventCallback below,
    /// so it runs on every text change of the field.
    /// </summary>
    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; } = null!;

    /// <summary>
    /// This drives two things: the Disabled flag and the second CellCss argument. Both are
    /// refreshed on each render.
    /// </summary>
    private bool IsExempt => TableEmployeeItemPayment.EmployeeItem.FlsaOvertimeExemptionStatus == FlsaOvertimeExemptionStatus.Exempt;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(false, IsExempt));
        // Sequence numbers are fixed literals, so Blazor's diff matches the same frames across
        // renders. Each must stay unique within the method.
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
            content.AddComponentParameter(11, "TextChanged", EventCallback.Factory.Create<string>(this, OnEarningsChanged));
            content.AddComponentParameter(12, "Value", TableEmployeeItemPayment.EmployeePayment.PaidHolidayHours);
            // This writes into the shared EmployeePayment instance, so other views of the same
            // object see the new hours.
            content.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => TableEmployeeItemPayment.EmployeePayment.PaidHolidayHours = value));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
