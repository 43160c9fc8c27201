/*
 * Shows a customer's status as a small, label-style MudChip, with the colour chosen from that
 * status. The Customer parameter is read twice per render: once through GetColor for the chip
 * colour and once in the chip's content for its text. Both reads need a Customer to be set before
 * the first render.
 */
using PRIVETEC.Shared.Merchant.Customers;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class CustomerStatusChip : ComponentBase
{

	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		// Each frame gets a fixed, rising sequence number, which Blazor's diffing uses to match
		// frames between renders. Changing the order of these calls means renumbering them.
		__builder.OpenComponent<global::MudBlazor.MudChip<string>>(0);
		__builder.AddComponentParameter(1, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(true));
		__builder.AddComponentParameter(2, "Size", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Size>(global::MudBlazor.Size.Small));
		__builder.AddComponentParameter(3, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(this.GetColor));
		__builder.AddAttribute(4, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
			// The status is boxed to System.Enum so that the shared Description extension can be
			// called on it. Any status value reaches this line, including ones that GetColor has
			// no case for.
			__builder2.AddContent(5, global::PRIVETEC.Shared.Extensions.EnumExtensions.Description((global::System.Enum)Customer.Status));
		}
		));
		__builder.CloseComponent();
	}
#nullable enable
	[Parameter]
	[EditorRequired]
	public Customer Customer { get; set; } = null!;
	
    /// <summary>
    /// Active maps to Success and Archived to Warning. Every other CustomerStatus value falls
    /// through to Default, so a new status still renders, just without a distinct colour.
    /// </summary>
    private Color GetColor => Customer.Status switch
    {
        CustomerStatus.Active => Color.Success,
        CustomerStatus.Archived => Color.Warning,
        _ => Color.Default
    };
}
