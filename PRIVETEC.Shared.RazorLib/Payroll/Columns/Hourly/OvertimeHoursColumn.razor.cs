/*
 * Renders one payroll table cell for overtime hours: a nullable-decimal MudNumericField inside a
 * MudTd. Its Value comes from TableEmployeeItemPayment.EmployeePayment.OvertimeHours and its
 * ValueChanged stores back there. Text changes also trigger the parent's OnEarningsChanged, and
 * exempt employees see the field disabled with exempt cell styling.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Wage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Hourly;

public class OvertimeHoursColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;

    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; } = null!;

    /// <summary>
    /// Exempt status disables editing here but does not clear any OvertimeHours value already
    /// stored.
    /// </summary>
    private bool IsExempt => TableEmployeeItemPayment.EmployeeItem.FlsaOvertimeExemptionStatus == FlsaOvertimeExemptionStatus.Exempt;

    /// <summary>
    /// The markup is built by hand rather than from Razor, so the bindings below are spelled out as
    /// separate Value and ValueChanged parameters.
    /// </summary>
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
            // Bounds the field at zero so negative hours cannot be entered through it.
            content.AddComponentParameter(9, "Min", (decimal?)0m);
            content.AddComponentParameter(10, "Immediate", true);
            content.AddComponentParameter(11, "TextChanged", EventCallback.Factory.Create<string>(this, OnEarningsChanged));
            content.AddComponentParameter(12, "Value", TableEmployeeItemPayment.EmployeePayment.OvertimeHours);
            // With a null value the field shows empty. Whatever the user leaves in it, including
            // null, is stored as is.
            content.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => TableEmployeeItemPayment.EmployeePayment.OvertimeHours = value));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
