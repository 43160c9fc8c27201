/*
 * Turns one payroll item's Reimbursements list into render-tree frames for MudBlazor components in
 * a single BuildRenderTree pass. PayrollItem is the only input. The list is read twice: once as
 * the table's Items, and again after the table is closed to decide on the empty message. The table
 * calls the HeaderContent fragment for its header and the RowTemplate fragment once per
 * reimbursement, passing that item as context. Nothing is cached between renders, so each render
 * reads the list again.
 */
using System.Linq;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Payroll.Components.PayrollItem;

/// <summary>
/// Renders a heading, a divider, a two-column table of reimbursements, and a centred "No
/// Reimbursements" line when there are none.
/// </summary>
public class Reimbursements : ComponentBase
{
	/// <summary>
	/// PayrollItem must be set. It is dereferenced without a null check.
	/// </summary>
	[Parameter, EditorRequired] public CheckPayrollItem PayrollItem { get; set; } = null!;

	/// <summary>
	/// Every Open call needs its matching Close, in nesting order. Sequence numbers must be literal
	/// constants, unique within this method, because the renderer diffs frames by them.
	/// </summary>
	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		// The outer div wraps the heading, divider, table and optional message, so mb-16 spaces
		// the whole block from what follows.
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "mb-16");
		__builder.OpenComponent<global::MudBlazor.MudText>(2);
		__builder.AddComponentParameter(3, "Class", "fw-bold");
		__builder.AddComponentParameter(4, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
		__builder.AddAttribute(5, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
			__builder2.AddContent(6, "Reimbursements");
		}
		));
		__builder.CloseComponent();
		__builder.AddMarkupContent(7, "\n    ");
		__builder.OpenComponent<global::MudBlazor.MudDivider>(8);
		__builder.AddComponentParameter(9, "Class", "mt-1 mb-2");
		__builder.CloseComponent();
		__builder.AddMarkupContent(10, "\n    ");
		// The generic argument must match both the element type given to Items and the
		// RowTemplate's context type. Otherwise the TypeCheck call or the fragment cast will not
		// compile.
		__builder.OpenComponent<global::MudBlazor.MudTable<global::PRIVETEC.Shared.DTOs.Check.Payroll.CheckReimbursement>>(11);
		// A null Reimbursements list becomes an empty one, so the header row still renders.
		__builder.AddComponentParameter(12, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IEnumerable<global::PRIVETEC.Shared.DTOs.Check.Payroll.CheckReimbursement>>(PayrollItem.Reimbursements ?? []));
		// Elevation 0 and the transparent background let the table blend into its containing
		// element instead of drawing its own surface.
		__builder.AddComponentParameter(13, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(0));
		__builder.AddComponentParameter(14, "Dense", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
		__builder.AddComponentParameter(15, "Hover", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
		__builder.AddComponentParameter(16, "Style", "background-color: transparent;");
		// Two header cells. Their order must match the two MudTd cells in the row template, or the
		// columns will be mislabelled.
		__builder.AddAttribute(17, "HeaderContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
			__builder2.OpenComponent<global::MudBlazor.MudTh>(18);
			__builder2.AddComponentParameter(19, "Class", "pl-0");
			__builder2.AddAttribute(20, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				__builder3.AddContent(21, "Description");
			}
			));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(22, "\n            ");
			__builder2.OpenComponent<global::MudBlazor.MudTh>(23);
			__builder2.AddComponentParameter(24, "Class", "pl-0");
			__builder2.AddAttribute(25, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				__builder3.AddContent(26, "Amount");
			}
			));
			__builder2.CloseComponent();
		}
		));
		// The outer lambda takes one reimbursement and returns a fragment, so each row renders
		// from its own context value.
		__builder.AddAttribute(27, "RowTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<global::PRIVETEC.Shared.DTOs.Check.Payroll.CheckReimbursement>)((global::PRIVETEC.Shared.DTOs.Check.Payroll.CheckReimbursement context) => (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
			__builder2.OpenComponent<global::MudBlazor.MudTd>(28);
			__builder2.AddComponentParameter(29, "Class", "pl-0");
			__builder2.AddAttribute(30, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				__builder3.AddContent(31, context.Description);
			}
			));
			__builder2.CloseComponent();
			// Whitespace markup between cells, as in the header. It adds a text frame but no
			// visible column.
			__builder2.AddMarkupContent(32, "\n            ");
			__builder2.OpenComponent<global::MudBlazor.MudTd>(33);
			__builder2.AddComponentParameter(34, "Class", "pl-0");
			__builder2.AddAttribute(35, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				// A null Amount leaves the cell empty. Otherwise "C" gives current-culture
				// currency.
				__builder3.AddContent(36, context.Amount?.ToString("C"));
			}
			));
			__builder2.CloseComponent();
		}
		)));
		// The table is closed before the emptiness check, so the message lands after the table
		// inside the div rather than inside the table.
		__builder.CloseComponent();
		// Covers both a null and an empty list. The message sits below the empty table.
		if (PayrollItem.Reimbursements is null || !PayrollItem.Reimbursements.Any())
		{
			__builder.OpenComponent<global::MudBlazor.MudText>(37);
			__builder.AddComponentParameter(38, "Class", "mt-2");
			__builder.AddComponentParameter(39, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
			__builder.AddComponentParameter(40, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Align>(global::MudBlazor.Align.Center));
			__builder.AddAttribute(41, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
				// The surrounding newlines and spaces are emitted as markup, and HTML collapses
				// them when displayed.
				__builder2.AddMarkupContent(42, "\n            No Reimbursements\n        ");
			}
			));
			__builder.CloseComponent();
		}
		// Both outcomes of the if reach this close, so the frames stay balanced whether or not the
		// message renders.
		__builder.CloseElement();
	}
}
