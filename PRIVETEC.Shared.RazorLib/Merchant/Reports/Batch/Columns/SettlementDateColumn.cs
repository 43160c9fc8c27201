/*
 * Declares the Settlement Date column of a BatchModel grid. It is sortable, starts in ascending
 * order, and shows each date with its weekday, month, day and year.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Columns;

public class SettlementDateColumn : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<TemplateColumn<BatchModel>>(0);
		builder.AddComponentParameter(1, "Title", "Settlement Date");
		// InitialDirection asks the grid to order rows by this column in ascending order when it
		// first appears, so the earliest settlements come first.
		builder.AddComponentParameter(2, "InitialDirection", SortDirection.Ascending);
		// The date is boxed as an object for sorting, so ordering follows the dates themselves,
		// not their formatted text.
		builder.AddComponentParameter(3, "SortBy", new Func<BatchModel, object>(x => x.SettlementDate));
		builder.AddComponentParameter(4, "ShowColumnOptions", (bool?)false);
		builder.AddComponentParameter(5, "ShowFilterIcon", (bool?)false);
		builder.AddComponentParameter(6, "Sortable", (bool?)true);
		builder.AddAttribute(7, "CellTemplate", (RenderFragment<CellContext<BatchModel>>)(context => cell =>
		{
			// A null settlement date gives null content and leaves the cell blank.
			cell.AddContent(8, context.Item.SettlementDate?.ToString("dddd, MMM dd, yyyy"));
		}));
		builder.CloseComponent();
	}
}
