/*
 * Renders one payroll table cell with a dropdown that edits the row's supplemental tax calculation
 * method. The cell is built like the payment method column: a MudTd wraps a MudSelect over every
 * CheckSupplementalTaxCalcMethod value, and the choice is written back to
 * TableEmployeeItemPayment.EmployeeItem. Unlike that column, each option is labelled with the enum
 * value itself and not with a description.
 */
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Options;

public class SupplementalTaxColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(true, false));
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudSelect<CheckSupplementalTaxCalcMethod>>(3);
            cell.AddComponentParameter(4, "Class", PayrollCssBuilder.CellInputCss);
            cell.AddComponentParameter(5, "Style", PayrollCssBuilder.CellInputBorderStyle(0d));
            cell.AddComponentParameter(6, "Variant", Variant.Outlined);
            cell.AddComponentParameter(7, "Dense", true);
            cell.AddComponentParameter(8, "Margin", Margin.None);
            cell.AddComponentParameter(9, "Value", TableEmployeeItemPayment.EmployeeItem.SupplementalTaxCalcMethod);
            // This is the only place the selected method is stored on the employee item, and it
            // runs when the user picks an option.
            cell.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<CheckSupplementalTaxCalcMethod>(this,
                value => TableEmployeeItemPayment.EmployeeItem.SupplementalTaxCalcMethod = value));
            cell.AddAttribute(11, "ChildContent", (RenderFragment)(items =>
            {
                foreach (var method in EnumUtils.GetAllValues<CheckSupplementalTaxCalcMethod>())
                {
                    items.OpenComponent<MudSelectItem<CheckSupplementalTaxCalcMethod>>(12);
                    items.AddComponentParameter(13, "Value", method);
                    // The enum is passed as an object, so the label is its ToString() text, which
                    // is the member name.
                    items.AddAttribute(14, "ChildContent", (RenderFragment)(text => text.AddContent(15, method)));
                    items.CloseComponent();
                }
            }));
            cell.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
