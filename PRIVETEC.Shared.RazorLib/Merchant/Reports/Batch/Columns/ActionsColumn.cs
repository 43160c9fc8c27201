/*
 * Declares an untitled column for a BatchModel grid that has no sorting, column options or filter
 * icon. Each cell holds a small button, aligned to the right, that links to that batch's details
 * page and shows a tooltip.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Client.Navigation;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Columns;

public class ActionsColumn : ComponentBase
{
	/// <summary>
	/// Raw SVG path markup given to the button as its icon. Keeping it in a constant lets every
	/// cell reuse the same string.
	/// </summary>
	private const string ViewIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<TemplateColumn<BatchModel>>(0);
		builder.AddComponentParameter(1, "Title", "");
		builder.AddComponentParameter(2, "ShowColumnOptions", (bool?)false);
		builder.AddComponentParameter(3, "ShowFilterIcon", (bool?)false);
		builder.AddComponentParameter(4, "Sortable", (bool?)false);
		builder.AddAttribute(5, "CellTemplate", (RenderFragment<CellContext<BatchModel>>)(context => cell =>
		{
			cell.OpenElement(6, "div");
			// Flex with justify-end pushes the button to the right edge of the cell.
			cell.AddAttribute(7, "class", "d-flex align-center justify-end");
			cell.OpenComponent<MudTooltip>(8);
			cell.AddComponentParameter(9, "Text", "View Batch Details");
			cell.AddAttribute(10, "ChildContent", (RenderFragment)(tooltip =>
			{
				tooltip.OpenComponent<MudFab>(11);
				// The link is built for each row from that item's PublicId, so each button opens
				// its own batch. It navigates through an href rather than a click handler.
				tooltip.AddComponentParameter(12, "Href", MerchantRoutes.ReportBatchesDetails(context.Item.PublicId).Url);
				tooltip.AddComponentParameter(13, "StartIcon", ViewIcon);
				tooltip.AddComponentParameter(14, "Color", Color.Info);
				tooltip.AddComponentParameter(15, "Size", Size.Small);
				tooltip.CloseComponent();
			}));
			cell.CloseComponent();
			cell.CloseElement();
		}));
		builder.CloseComponent();
	}
}
