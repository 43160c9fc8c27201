/*
 * Wraps the installment payments table in a full-width grid item and an elevated paper, and
 * cascades the CustomerRequest parameter to everything inside, so nested components can read the
 * flag without it being passed down by hand.
 */
using PRIVETEC.Shared.Client;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.RazorLib.Merchant.Recurring.Tables;

namespace PRIVETEC.Shared.RazorLib.Merchant.Recurring;

public class InstallmentPaymentsDisplay : ComponentBase
{
	[Parameter, EditorRequired]
	public bool CustomerRequest { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<CascadingValue<bool>>(0);
		builder.AddComponentParameter(1, "Value", CustomerRequest);
		// A descendant receives the flag only if its cascading parameter uses this exact name. The
		// table is opened with no parameters, so the flag can reach it only through this cascade.
		builder.AddComponentParameter(2, "Name", "CustomerRequest");
		builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(cascade =>
		{
			cascade.OpenComponent<MudGrid>(4);
			cascade.AddAttribute(5, "ChildContent", (RenderFragment)(grid =>
			{
				grid.OpenComponent<MudItem>(6);
				// An xs value of 12 spans all twelve grid columns, so the paper fills the whole
				// row.
				grid.AddComponentParameter(7, "xs", 12);
				grid.AddAttribute(8, "ChildContent", (RenderFragment)(item =>
				{
					item.OpenComponent<MudPaper>(9);
					item.AddComponentParameter(10, "Elevation", 8);
					item.AddAttribute(11, "ChildContent", (RenderFragment)(paper =>
					{
						paper.OpenComponent<InstallmentPaymentsTable>(12);
						paper.CloseComponent();
					}));
					item.CloseComponent();
				}));
				grid.CloseComponent();
			}));
			cascade.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
