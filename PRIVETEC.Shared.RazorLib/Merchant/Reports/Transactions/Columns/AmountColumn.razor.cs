/*
 * Defines the sortable Amount column of the transaction grid, which shows each row's amount as
 * currency.
 */
using PRIVETEC.Shared.DTOs;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.Columns;

public class AmountColumn : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudBlazor.TemplateColumn<PRIVETEC.Shared.DTOs.BatchTransactionModel>>(0);
        __builder.AddComponentParameter(1, "Title", "Amount");
        // Sorting uses the raw amount rather than the formatted text, so rows order by numeric
        // value.
        __builder.AddComponentParameter(2, "SortBy", (System.Func<PRIVETEC.Shared.DTOs.BatchTransactionModel, object>)(x => x.Amount));
        __builder.AddComponentParameter(3, "ShowColumnOptions", (bool?)false);
        __builder.AddComponentParameter(4, "ShowFilterIcon", (bool?)false);
        __builder.AddComponentParameter(5, "Sortable", (bool?)true);
        __builder.AddAttribute(6, "CellTemplate", (Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.CellContext<PRIVETEC.Shared.DTOs.BatchTransactionModel>>)((context) => (__builder2) => {
            // "C" formats with the current culture's currency symbol, separators and decimals. For
            // example, 1234.5 becomes "$1,234.50" under en-US. A null Amount produces null, so the
            // cell stays empty.
            __builder2.AddContent(7, context.Item.Amount?.ToString("C"));
        }));
        __builder.CloseComponent();
    }
}
