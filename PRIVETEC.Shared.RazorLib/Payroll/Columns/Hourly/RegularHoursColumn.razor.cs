/*
 * Renders the regular-hours payroll cell: a MudTd with a nullable-decimal MudNumericField bound to
 * TableEmployeeItemPayment.EmployeePayment.RegularHours. It calls OnEarningsChanged on each text
 * change. The cell also carries a warning style taken from EmployeePayment.ShowSalaryError. That
 * style is only recomputed when this component renders, so a parent that changes the flag
 * elsewhere calls RefreshComponent to show it.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Hourly;

public class RegularHoursColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;

    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; } = null!;

    /// <summary>
    /// Reads ShowSalaryError at render time and passes it to PayrollCssBuilder.WarningCellStyle.
    /// The result does not update on its own between renders.
    /// </summary>
    private string StyleFunc()
    {
        return PayrollCssBuilder.WarningCellStyle(TableEmployeeItemPayment.EmployeePayment.ShowSalaryError);
    }

    /// <summary>
    /// A public way for a holder of a component reference to force a re-render, for example after
    /// ShowSalaryError changes outside this cell.
    /// </summary>
    public void RefreshComponent()
    {
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(false, false));
        // This extra parameter shifts every later sequence number up by one compared with the
        // sibling columns.
        builder.AddComponentParameter(2, "Style", StyleFunc());
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudNumericField<decimal?>>(4);
            content.AddComponentParameter(5, "Class", PayrollCssBuilder.CellInputCss);
            content.AddComponentParameter(6, "Disabled", false);
            content.AddComponentParameter(7, "Variant", Variant.Outlined);
            content.AddComponentParameter(8, "Margin", Margin.None);
            content.AddComponentParameter(9, "HideSpinButtons", true);
            content.AddComponentParameter(10, "Min", (decimal?)0m);
            content.AddComponentParameter(11, "Immediate", true);
            content.AddComponentParameter(12, "TextChanged", EventCallback.Factory.Create<string>(this, OnEarningsChanged));
            content.AddComponentParameter(13, "Value", TableEmployeeItemPayment.EmployeePayment.RegularHours);
            // Clearing the field stores null in RegularHours. This component then re-renders
            // because it is the callback receiver.
            content.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => TableEmployeeItemPayment.EmployeePayment.RegularHours = value));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
