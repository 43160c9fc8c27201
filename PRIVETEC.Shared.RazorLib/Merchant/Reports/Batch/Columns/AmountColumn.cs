/*
 * Declares the sortable Amount column of a BatchModel grid, which shows each batch total as
 * currency.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.DTOs;
using System.Linq.Expressions;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Columns;

public class AmountColumn : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<TemplateColumn<BatchModel>>(0);
		builder.AddComponentParameter(1, "Title", "Amount");
		// Sorting uses the raw amount rather than the formatted text, so 9.50 comes before 100.00
		// even though "100.00" would sort first as a string.
		builder.AddComponentParameter(2, "SortBy", new Func<BatchModel, object>(x => x.BatchAmount));
		builder.AddComponentParameter(3, "ShowColumnOptions", (bool?)false);
		builder.AddComponentParameter(4, "ShowFilterIcon", (bool?)false);
		builder.AddComponentParameter(5, "Sortable", (bool?)true);
		builder.AddAttribute(6, "CellTemplate", (RenderFragment<CellContext<BatchModel>>)(context => cell =>
		{
			// "C" formats the amount in the current culture's currency. A null amount gives null
			// content and leaves the cell blank.
			cell.AddContent(7, context.Item.BatchAmount?.ToString("C"));
		}));
		builder.CloseComponent();
	}
}
