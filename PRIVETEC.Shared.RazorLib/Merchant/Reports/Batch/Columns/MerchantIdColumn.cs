/*
 * Declares a fixed Merchant Id column for a BatchModel grid that cannot be sorted or filtered and
 * prints each row's ElavonMID as plain text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Columns;

public class MerchantIdColumn : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<TemplateColumn<BatchModel>>(0);
		builder.AddComponentParameter(1, "Title", "Merchant Id");
		builder.AddComponentParameter(2, "ShowColumnOptions", (bool?)false);
		builder.AddComponentParameter(3, "ShowFilterIcon", (bool?)false);
		builder.AddComponentParameter(4, "Sortable", (bool?)false);
		builder.AddAttribute(5, "CellTemplate", (RenderFragment<CellContext<BatchModel>>)(context => cell =>
		{
			// Text content is encoded rather than read as markup, and a null value renders an
			// empty cell.
			cell.AddContent(6, context.Item.ElavonMID);
		}));
		builder.CloseComponent();
	}
}
