/*
 * Renders an editable numeric cell for a shareholder's HSA amount on the row's employee payment.
 * The field is immediate, so OnEarningsChanged fires on text changes as the user types, while
 * ValueChanged stores the parsed decimal in EmployeePayment.ShareholderHsa. The value is nullable,
 * and the field has a lower bound of zero.
 */
using System;
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Shareholder;

public class ShareholderHSAColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; }
    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; }
    
    /// <summary>
    /// Always false. Both the cell CSS and the field's Disabled flag read it, so the two stay
    /// consistent and the cell is always editable.
    /// </summary>
    private bool DisableShareholder => false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(false, DisableShareholder));
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudNumericField<decimal?>>(3);
            cell.AddComponentParameter(4, "Class", PayrollCssBuilder.CellInputCss);
            cell.AddComponentParameter(5, "Disabled", DisableShareholder);
            cell.AddComponentParameter(6, "Variant", Variant.Outlined);
            cell.AddComponentParameter(7, "Margin", Margin.None);
            cell.AddComponentParameter(8, "HideSpinButtons", true);
            cell.AddComponentParameter(9, "Min", (decimal?)0m);
            cell.AddComponentParameter(10, "Immediate", true);
            // The supplied Action ignores the text argument. With Immediate set, it runs on each
            // text change and not only when focus leaves the field.
            cell.AddComponentParameter(11, "TextChanged", EventCallback.Factory.Create<string>(this, OnEarningsChanged));
            cell.AddComponentParameter(12, "Value", TableEmployeeItemPayment.EmployeePayment.ShareholderHsa);
            // Stores the parsed amount, which may be null when the field is empty.
            cell.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<decimal?>(this,
                value => TableEmployeeItemPayment.EmployeePayment.ShareholderHsa = value));
            cell.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
