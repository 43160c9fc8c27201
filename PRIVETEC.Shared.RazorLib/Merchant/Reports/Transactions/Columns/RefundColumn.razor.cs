/*
 * Defines the sortable Refund column. Each row's IsRefund flag is shown as a small label-style
 * chip whose colour and text come from ChipColor and ChipText.
 */
using PRIVETEC.Shared.DTOs;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.Columns;

public class RefundColumn : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudBlazor.TemplateColumn<PRIVETEC.Shared.DTOs.BatchTransactionModel>>(0);
        __builder.AddComponentParameter(1, "Title", "Refund");
        // Sorts on the boolean flag itself, so refunded and non-refunded rows form two groups.
        __builder.AddComponentParameter(2, "SortBy", (System.Func<PRIVETEC.Shared.DTOs.BatchTransactionModel, object>)(x => x.IsRefund));
        __builder.AddComponentParameter(3, "ShowColumnOptions", (bool?)false);
        __builder.AddComponentParameter(4, "ShowFilterIcon", (bool?)false);
        __builder.AddComponentParameter(5, "Sortable", (bool?)true);
        __builder.AddAttribute(6, "CellTemplate", (Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.CellContext<PRIVETEC.Shared.DTOs.BatchTransactionModel>>)((context) => (__builder2) => {
            __builder2.OpenComponent<MudBlazor.MudChip<string>>(7);
            // Colour and text are computed separately but from the same flag, so they always agree
            // for a row.
            __builder2.AddComponentParameter(8, "Color", ChipColor(context.Item));
            __builder2.AddComponentParameter(9, "Size", Size.Small);
            __builder2.AddComponentParameter(10, "Label", true);
            __builder2.AddAttribute(11, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.AddContent(12, ChipText(context.Item));
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// True gives Warning and false gives Default, so only refunded rows stand out.
    /// </summary>
    private static Color ChipColor(BatchTransactionModel transaction) =>
        !transaction.IsRefund ? Color.Default : Color.Warning;

    /// <summary>
    /// True gives "Refund" and false gives "No Refund". This has to stay in step with ChipColor.
    /// </summary>
    private static string ChipText(BatchTransactionModel transaction) =>
        !transaction.IsRefund ? "No Refund" : "Refund";
}
