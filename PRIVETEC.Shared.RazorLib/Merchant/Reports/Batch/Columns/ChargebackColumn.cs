/*
 * Renders a MudBlazor grid column for BatchModel rows whose cells show a small label chip built
 * from HasChargeback. Sorting, chip colour and chip text all read that same flag, so sorted rows
 * group by the state each chip shows.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Columns;

/// <summary>
/// Chip showing whether a batch has a chargeback; sortable on the flag.
/// </summary>
public class ChargebackColumn : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<TemplateColumn<BatchModel>>(0);
		builder.AddComponentParameter(1, "Title", "Chargeback");
		// The bool is boxed to object to fit SortBy's delegate type, so the grid sorts on that
		// flag alone.
		builder.AddComponentParameter(2, "SortBy", new Func<BatchModel, object>(x => x.HasChargeback));
		builder.AddComponentParameter(3, "ShowColumnOptions", (bool?)false);
		builder.AddComponentParameter(4, "ShowFilterIcon", (bool?)false);
		builder.AddComponentParameter(5, "Sortable", (bool?)true);
		// The template runs once per row, and context.Item is that row's batch, read separately by
		// ChipColor and ChipText.
		builder.AddAttribute(6, "CellTemplate", (RenderFragment<CellContext<BatchModel>>)(context => cell =>
		{
			cell.OpenComponent<MudChip<string>>(7);
			cell.AddComponentParameter(8, "Color", ChipColor(context.Item));
			cell.AddComponentParameter(9, "Size", Size.Small);
			cell.AddComponentParameter(10, "Label", true);
			cell.AddAttribute(11, "ChildContent", (RenderFragment)(chip =>
			{
				chip.AddContent(12, ChipText(context.Item));
			}));
			cell.CloseComponent();
		}));
		builder.CloseComponent();
	}

	/// <summary>
	/// Warning colour only when a chargeback exists, so flagged rows stand out.
	/// </summary>
	private static Color ChipColor(BatchModel batch)
	{
		return batch.HasChargeback ? Color.Warning : Color.Default;
	}

	/// <summary>
	/// Uses the same test as ChipColor, so a warning-coloured chip always reads "Chargeback" and a
	/// default one "No Chargeback".
	/// </summary>
	private static string ChipText(BatchModel batch)
	{
		return batch.HasChargeback ? "Chargeback" : "No Chargeback";
	}
}
