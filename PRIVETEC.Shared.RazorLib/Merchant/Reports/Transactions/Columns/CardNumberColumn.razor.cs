/*
 * Defines a Card Number column that cannot be sorted and prints each transaction's CardNumber
 * without formatting.
 */
using PRIVETEC.Shared.DTOs;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.Columns;

public class CardNumberColumn : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudBlazor.TemplateColumn<PRIVETEC.Shared.DTOs.BatchTransactionModel>>(0);
        __builder.AddComponentParameter(1, "Title", "Card Number");
        __builder.AddComponentParameter(2, "ShowColumnOptions", (bool?)false);
        __builder.AddComponentParameter(3, "ShowFilterIcon", (bool?)false);
        __builder.AddComponentParameter(4, "Sortable", (bool?)false);
        // Any masking or grouping of the number has to be present in CardNumber already, because
        // the cell adds no formatting. Sorting, filtering and column options are off.
        __builder.AddAttribute(5, "CellTemplate", (Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.CellContext<PRIVETEC.Shared.DTOs.BatchTransactionModel>>)((context) => (__builder2) => {
            __builder2.AddContent(6, context.Item.CardNumber);
        }));
        __builder.CloseComponent();
    }
}
