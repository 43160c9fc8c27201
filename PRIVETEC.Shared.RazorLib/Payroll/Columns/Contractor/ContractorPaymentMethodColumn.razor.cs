/*
 * Renders a dropdown cell for choosing a contractor's payment method, with one option per
 * CheckPaymentMethod value. The selection is written directly into ContractorItem.PaymentMethod.
 * Unlike the hours cell, this component raises no change callback, so the parent is not notified
 * of the edit.
 */
using PRIVETEC.Shared.Utilities;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Contractor;

public class ContractorPaymentMethodColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public PayrollContractorItemDto ContractorItem { get; set; } = null!;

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
            // Value is re-read from the DTO on each render, so the select shows whatever the DTO
            // currently holds.
            cell.AddComponentParameter(9, "Value", ContractorItem.PaymentMethod);
            cell.AddComponentParameter(10, "ValueChanged",
                EventCallback.Factory.Create<CheckPaymentMethod>(this, value => ContractorItem.PaymentMethod = value));
            cell.AddAttribute(11, "ChildContent", (RenderFragment)(select =>
            {
                // Options are the values EnumUtils.GetAllValues returns, in that order, and each
                // is labelled with its Description() text.
                foreach (CheckPaymentMethod method in EnumUtils.GetAllValues<CheckPaymentMethod>())
                {
                    // Sequence numbers repeat on every pass of the loop, which is the pattern
                    // Blazor expects for content emitted inside a loop.
                    select.OpenComponent<MudSelectItem<CheckPaymentMethod>>(12);
                    select.AddComponentParameter(13, "Value", method);
                    select.AddAttribute(14, "ChildContent", (RenderFragment)(item =>
                    {
                        item.AddContent(15, method.Description());
                    }));
                    select.CloseComponent();
                }
            }));
            cell.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
