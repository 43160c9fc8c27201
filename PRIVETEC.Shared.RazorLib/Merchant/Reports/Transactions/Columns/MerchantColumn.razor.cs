/*
 * Defines the sortable Merchant column, which shows each row's Merchant value as plain text.
 */
using PRIVETEC.Shared.DTOs;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.Columns;

public class MerchantColumn : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudBlazor.TemplateColumn<PRIVETEC.Shared.DTOs.BatchTransactionModel>>(0);
        __builder.AddComponentParameter(1, "Title", "Merchant");
        // Sorting and display both use Merchant, so the header sort matches the text shown. The
        // key is passed as object, so how rows compare depends on Merchant's own type.
        __builder.AddComponentParameter(2, "SortBy", (System.Func<PRIVETEC.Shared.DTOs.BatchTransactionModel, object>)(x => x.Merchant));
        __builder.AddComponentParameter(3, "ShowColumnOptions", (bool?)false);
        __builder.AddComponentParameter(4, "ShowFilterIcon", (bool?)false);
        __builder.AddComponentParameter(5, "Sortable", (bool?)true);
        __builder.AddAttribute(6, "CellTemplate", (Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.CellContext<PRIVETEC.Shared.DTOs.BatchTransactionModel>>)((context) => (__builder2) => {
            __builder2.AddContent(7, context.Item.Merchant);
        }));
        __builder.CloseComponent();
    }
}
