/*
 * Defines a fixed Card Brand column in the transaction grid that cannot be sorted.
 */
using PRIVETEC.Shared.DTOs;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.Columns;

public class CardBrandColumn : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudBlazor.TemplateColumn<PRIVETEC.Shared.DTOs.BatchTransactionModel>>(0);
        __builder.AddComponentParameter(1, "Title", "Card Brand");
        __builder.AddComponentParameter(2, "ShowColumnOptions", (bool?)false);
        __builder.AddComponentParameter(3, "ShowFilterIcon", (bool?)false);
        __builder.AddComponentParameter(4, "Sortable", (bool?)false);
        // The cell text comes from the model's CardPlan value, shown unformatted under the Card
        // Brand heading. Sorting, the filter icon and column options are all turned off above.
        __builder.AddAttribute(5, "CellTemplate", (Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.CellContext<PRIVETEC.Shared.DTOs.BatchTransactionModel>>)((context) => (__builder2) => {
            __builder2.AddContent(6, context.Item.CardPlan);
        }));
        __builder.CloseComponent();
    }
}
