/*
 * Defines the Transaction Date column. It sorts by the raw date value and displays the date as
 * long text that includes the weekday name.
 */
using PRIVETEC.Shared.DTOs;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.Columns;

public class TransactionDateColumn : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudBlazor.TemplateColumn<PRIVETEC.Shared.DTOs.BatchTransactionModel>>(0);
        __builder.AddComponentParameter(1, "Title", "Transaction Date");
        // Starts this column in ascending order, oldest first, and sorts on the date value rather
        // than the formatted text.
        __builder.AddComponentParameter(2, "InitialDirection", SortDirection.Ascending);
        __builder.AddComponentParameter(3, "SortBy", (System.Func<PRIVETEC.Shared.DTOs.BatchTransactionModel, object>)(x => x.TransactionDate));
        __builder.AddComponentParameter(4, "ShowColumnOptions", (bool?)false);
        __builder.AddComponentParameter(5, "ShowFilterIcon", (bool?)false);
        __builder.AddComponentParameter(6, "Sortable", (bool?)true);
        __builder.AddAttribute(7, "CellTemplate", (Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.CellContext<PRIVETEC.Shared.DTOs.BatchTransactionModel>>)((context) => (__builder2) => {
            // The pattern gives the full weekday name, the abbreviated month, a two-digit day and
            // a four-digit year in the current culture, and it drops the time. A null date leaves
            // the cell empty.
            __builder2.AddContent(8, context.Item.TransactionDate?.ToString("dddd, MMM dd, yyyy"));
        }));
        __builder.CloseComponent();
    }
}
