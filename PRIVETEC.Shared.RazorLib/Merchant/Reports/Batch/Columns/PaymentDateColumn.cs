/*
 * Declares the sortable Payment Date column of a BatchModel grid, which shows each payment date
 * with its weekday, month, day and year.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Columns;

public class PaymentDateColumn : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<TemplateColumn<BatchModel>>(0);
		builder.AddComponentParameter(1, "Title", "Payment Date");
		// SortBy returns the date value itself, so rows sort in date order, not alphabetically by
		// the formatted weekday text.
		builder.AddComponentParameter(2, "SortBy", new Func<BatchModel, object>(x => x.PaymentDate));
		builder.AddComponentParameter(3, "ShowColumnOptions", (bool?)false);
		builder.AddComponentParameter(4, "ShowFilterIcon", (bool?)false);
		builder.AddComponentParameter(5, "Sortable", (bool?)true);
		builder.AddAttribute(6, "CellTemplate", (RenderFragment<CellContext<BatchModel>>)(context => cell =>
		{
			// The format gives the full weekday name, the abbreviated month, a two-digit day and a
			// four-digit year in the current culture. A null date leaves the cell blank.
			cell.AddContent(7, context.Item.PaymentDate?.ToString("dddd, MMM dd, yyyy"));
		}));
		builder.CloseComponent();
	}
}
