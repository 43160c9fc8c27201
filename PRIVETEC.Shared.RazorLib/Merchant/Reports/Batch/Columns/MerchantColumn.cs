/*
 * Declares the sortable Merchant column of a BatchModel grid, which fills each cell with the
 * batch's CustomerName.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Columns;

public class MerchantColumn : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<TemplateColumn<BatchModel>>(0);
		builder.AddComponentParameter(1, "Title", "Merchant");
		builder.AddComponentParameter(2, "ShowColumnOptions", (bool?)false);
		builder.AddComponentParameter(3, "ShowFilterIcon", (bool?)false);
		builder.AddComponentParameter(4, "Sortable", (bool?)true);
		builder.AddAttribute(5, "CellTemplate", (RenderFragment<CellContext<BatchModel>>)(context => cell =>
		{
			// The value is added as text content, so the name is encoded rather than parsed as
			// markup, and a null name leaves the cell empty.
			cell.AddContent(6, context.Item.CustomerName);
		}));
		builder.CloseComponent();
	}
}
