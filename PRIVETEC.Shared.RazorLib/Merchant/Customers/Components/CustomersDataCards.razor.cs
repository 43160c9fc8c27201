/*
 * Shows four summary cards in a responsive MudGrid: total customers, individuals, businesses and
 * active customers. All four come from the customer list held in the Fluxor CustomerState. Each
 * card's Data is a string property that recounts the list on every render, so nothing is cached.
 * As a FluxorComponent, it re-renders when the injected state changes, and the counts follow the
 * store.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Merchant.Customers;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class CustomersDataCards : FluxorComponent
{

	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<global::MudBlazor.MudGrid>(0);
		__builder.AddAttribute(1, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
			__builder2.OpenComponent<global::MudBlazor.MudItem>(2);
			// Each card spans 3 of the grid's 12 columns at md, 6 at sm and 12 at xs. The four
			// cards therefore sit in one row on medium screens, in two rows of two on small
			// screens and in a single column on extra-small screens.
			__builder2.AddComponentParameter(3, "md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Int32>(3));
			__builder2.AddComponentParameter(4, "sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Int32>(6));
			__builder2.AddComponentParameter(5, "xs", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Int32>(12));
			__builder2.AddAttribute(6, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				__builder3.OpenComponent<global::PRIVETEC.Shared.RazorLib.Shared.Analytics.DataCard>(7);
				__builder3.AddComponentParameter(8, "Title", (object?)"Customers");
				__builder3.AddComponentParameter(9, "Data", (object?)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(this.CustomersCount));
				__builder3.CloseComponent();
			}
			));
			__builder2.CloseComponent();
			// This whitespace markup between items takes its own sequence number. The numbers must
			// stay unique and rising so that Blazor can match frames across renders.
			__builder2.AddMarkupContent(10, "\n    ");
			__builder2.OpenComponent<global::MudBlazor.MudItem>(11);
			__builder2.AddComponentParameter(12, "md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Int32>(3));
			__builder2.AddComponentParameter(13, "sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Int32>(6));
			__builder2.AddComponentParameter(14, "xs", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Int32>(12));
			__builder2.AddAttribute(15, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				__builder3.OpenComponent<global::PRIVETEC.Shared.RazorLib.Shared.Analytics.DataCard>(16);
				__builder3.AddComponentParameter(17, "Title", (object?)"Individuals");
				__builder3.AddComponentParameter(18, "Data", (object?)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(this.CustomersIndividualCount));
				__builder3.CloseComponent();
			}
			));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(19, "\n    ");
			__builder2.OpenComponent<global::MudBlazor.MudItem>(20);
			__builder2.AddComponentParameter(21, "md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Int32>(3));
			__builder2.AddComponentParameter(22, "sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Int32>(6));
			__builder2.AddComponentParameter(23, "xs", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Int32>(12));
			__builder2.AddAttribute(24, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				__builder3.OpenComponent<global::PRIVETEC.Shared.RazorLib.Shared.Analytics.DataCard>(25);
				__builder3.AddComponentParameter(26, "Title", (object?)"Businesses");
				__builder3.AddComponentParameter(27, "Data", (object?)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(this.CustomersBusinessCount));
				__builder3.CloseComponent();
			}
			));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(28, "\n    ");
			__builder2.OpenComponent<global::MudBlazor.MudItem>(29);
			__builder2.AddComponentParameter(30, "md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Int32>(3));
			__builder2.AddComponentParameter(31, "sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Int32>(6));
			__builder2.AddComponentParameter(32, "xs", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Int32>(12));
			__builder2.AddAttribute(33, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				__builder3.OpenComponent<global::PRIVETEC.Shared.RazorLib.Shared.Analytics.DataCard>(34);
				__builder3.AddComponentParameter(35, "Title", (object?)"Active");
				__builder3.AddComponentParameter(36, "Data", (object?)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(this.CustomersActiveCount));
				__builder3.CloseComponent();
			}
			));
			__builder2.CloseComponent();
		}
		));
		__builder.CloseComponent();
	}
#nullable enable
	/// <summary>
	/// A null list in the state is treated as empty, so every card shows 0 and the active card
	/// shows "0 / 0" instead of throwing. Each access reads the state again and, when the list is
	/// null, allocates a fresh empty list.
	/// </summary>
	private List<Customer> Customers => CustomerState.Value.Customers ?? new();

	/// <summary>
	/// This is the raw list size. It is used both as the Customers card and as the denominator of
	/// the Active card.
	/// </summary>
	private string CustomersCount => Customers.Count.ToString();

	/// <summary>
	/// Individuals are exactly the customers whose IsBusiness is false, so this count and the
	/// business count always add up to the total.
	/// </summary>
	private string CustomersIndividualCount => Customers.Count(x => !x.IsBusiness).ToString();

	private string CustomersBusinessCount => Customers.Count(x => x.IsBusiness).ToString();

	/// <summary>
	/// The int count is joined with the total into a ratio string. For example, 10 customers of
	/// which 7 are Active gives "7 / 10". Customers with any other status count only toward the
	/// denominator.
	/// </summary>
	private string CustomersActiveCount => Customers.Count(x => x.Status == CustomerStatus.Active) + " / " + CustomersCount;

	/// <summary>
	/// This property is filled by dependency injection. FluxorComponent subscribes to injected
	/// IState properties, which is what triggers a re-render when the customer list in the store
	/// changes.
	/// </summary>
	[Inject]
	private IState<PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.CustomerState> CustomerState { get; set; }
#nullable restore
}
