/*
 * Shows a small, label-style MudChip that marks a customer as Business or Individual, using only
 * the IsBusiness flag. That one flag sets both the text and, through GetColor, the colour, so the
 * two always agree.
 */
using PRIVETEC.Shared.Merchant.Customers;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class CustomerTypeChip : ComponentBase
{

	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<global::MudBlazor.MudChip<string>>(0);
		__builder.AddComponentParameter(1, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(true));
		__builder.AddComponentParameter(2, "Size", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Size>(global::MudBlazor.Size.Small));
		__builder.AddComponentParameter(3, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(this.GetColor));
		__builder.AddAttribute(4, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
			// The text is a fixed English literal rather than an enum description, so changing the
			// wording means editing this line.
			__builder2.AddContent(5, Customer.IsBusiness ? "Business" : "Individual");
		}
		));
		__builder.CloseComponent();
	}
#nullable enable
	[Parameter]
	[EditorRequired]
	public Customer Customer { get; set; } = null!;
	
    /// <summary>
    /// Business customers get Color.Info and individuals get Color.Default.
    /// </summary>
    private Color GetColor => Customer.IsBusiness ? Color.Info : Color.Default;
}
