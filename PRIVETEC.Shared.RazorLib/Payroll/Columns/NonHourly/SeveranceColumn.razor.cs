/*
 * Renders one editable payroll cell for a severance amount. A MudTd wraps a nullable-decimal
 * MudNumericField bound to TableEmployeeItemPayment.EmployeePayment.Severance. Edits are stored
 * back into that object, and each text change calls the parent's OnEarningsChanged.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.NonHourly;

public class SeveranceColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;

    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; } = null!;

    /// <summary>
    /// No Disabled parameter is passed, so the field keeps MudNumericField's own default. Sequence
    /// numbers therefore run one lower than in the hourly columns.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(false, false));
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudNumericField<decimal?>>(3);
            content.AddComponentParameter(4, "Class", PayrollCssBuilder.CellInputCss);
            content.AddComponentParameter(5, "Variant", Variant.Outlined);
            content.AddComponentParameter(6, "Margin", Margin.None);
            content.AddComponentParameter(7, "HideSpinButtons", true);
            // Bounds the amount at zero, so no negative severance can be entered here.
            content.AddComponentParameter(8, "Min", (decimal?)0m);
            content.AddComponentParameter(9, "Immediate", true);
            content.AddComponentParameter(10, "TextChanged", EventCallback.Factory.Create<string>(this, OnEarningsChanged));
            content.AddComponentParameter(11, "Value", TableEmployeeItemPayment.EmployeePayment.Severance);
            // A cleared field stores null rather than zero.
            content.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => TableEmployeeItemPayment.EmployeePayment.Severance = value));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
