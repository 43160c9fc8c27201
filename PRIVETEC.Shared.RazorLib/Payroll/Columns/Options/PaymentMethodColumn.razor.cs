/*
 * Renders one payroll table cell with a dropdown that edits the payment method stored on the row's
 * employee item. The render tree is built by hand: a MudTd wraps a MudSelect, and the select's
 * options come from listing every CheckPaymentMethod value, each labelled with its Description()
 * text. A choice is written straight back into TableEmployeeItemPayment.EmployeeItem, so that
 * parameter must be set before the first render.
 */
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Options;

public class PaymentMethodColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; }

    /// <summary>
    /// Sequence numbers are tied to each call site, not to each loop pass. The option entries added
    /// inside the loop reuse the same numbers on every pass, which keeps the renderer's diffing
    /// stable.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(true, false));
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudSelect<CheckPaymentMethod>>(3);
            cell.AddComponentParameter(4, "Class", PayrollCssBuilder.CellInputCss);
            cell.AddComponentParameter(5, "Style", PayrollCssBuilder.CellInputBorderStyle(0d));
            cell.AddComponentParameter(6, "Variant", Variant.Outlined);
            cell.AddComponentParameter(7, "Dense", true);
            cell.AddComponentParameter(8, "Margin", Margin.None);
            cell.AddComponentParameter(9, "Value", TableEmployeeItemPayment.EmployeeItem.PaymentMethod);
            // Value and ValueChanged are supplied separately, so this callback is the only place
            // the new choice is stored. Creating it with this as receiver makes the component
            // re-render after the change.
            cell.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<CheckPaymentMethod>(this,
                value => TableEmployeeItemPayment.EmployeeItem.PaymentMethod = value));
            cell.AddAttribute(11, "ChildContent", (RenderFragment)(items =>
            {
                // One option is added for each enum value, in the order EnumUtils returns them.
                foreach (var method in EnumUtils.GetAllValues<CheckPaymentMethod>())
                {
                    items.OpenComponent<MudSelectItem<CheckPaymentMethod>>(12);
                    items.AddComponentParameter(13, "Value", method);
                    items.AddAttribute(14, "ChildContent", (RenderFragment)(text => text.AddContent(15, method.Description())));
                    items.CloseComponent();
                }
            }));
            cell.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
