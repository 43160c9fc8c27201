/*
 * Shows a payroll item's deductions in a dense MudTable with Description, Type, Amount and Managed
 * columns, one row per entry in PayrollItem.Deductions. BuildRenderTree puts all the output inside
 * a single div. The table always renders, and a centered "No Deductions" line is added after it
 * when the deductions collection is null or empty. The component keeps no state of its own and
 * reads only the PayrollItem parameter on each render.
 */
using System.Linq;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Payroll.Components.PayrollItem;

public class Deductions : ComponentBase
{
	/// <summary>
	/// The parent must supply this. The null! initializer only silences nullable warnings, so
	/// rendering without it throws a NullReferenceException when Deductions is read below.
	/// </summary>
	[Parameter, EditorRequired] public CheckPayrollItem PayrollItem { get; set; } = null!;

	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		// The first argument of each builder call is a sequence number that the renderer uses to
		// match output between renders. They are fixed literals, unique within this method and
		// increasing in source order, so new markup needs fresh numbers and existing ones should
		// not be renumbered.
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "mb-16");
		// The section heading is an h6-style MudText made bold through the fw-bold class.
		__builder.OpenComponent<global::MudBlazor.MudText>(2);
		__builder.AddComponentParameter(3, "Class", "fw-bold");
		__builder.AddComponentParameter(4, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
		__builder.AddAttribute(5, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
			__builder2.AddContent(6, "Deductions");
		}
		));
		__builder.CloseComponent();
		__builder.AddMarkupContent(7, "\n    ");
		__builder.OpenComponent<global::MudBlazor.MudDivider>(8);
		__builder.AddComponentParameter(9, "Class", "mt-1 mb-2");
		__builder.CloseComponent();
		__builder.AddMarkupContent(10, "\n    ");
		__builder.OpenComponent<global::MudBlazor.MudTable<global::PRIVETEC.Shared.DTOs.Check.Payroll.CheckPayrollItemDeduction>>(11);
		// A null collection is replaced by an empty one so the table still renders its header row
		// with no body rows. The empty case is then reported by the message after the table.
		__builder.AddComponentParameter(12, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IEnumerable<global::PRIVETEC.Shared.DTOs.Check.Payroll.CheckPayrollItemDeduction>>(PayrollItem.Deductions ?? []));
		__builder.AddComponentParameter(13, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(0));
		__builder.AddComponentParameter(14, "Dense", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
		__builder.AddComponentParameter(15, "Hover", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
		__builder.AddComponentParameter(16, "Style", "background-color: transparent;");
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
				__builder3.AddContent(26, "Type");
			}
			));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(27, "\n            ");
			__builder2.OpenComponent<global::MudBlazor.MudTh>(28);
			__builder2.AddComponentParameter(29, "Class", "pl-0");
			__builder2.AddAttribute(30, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				__builder3.AddContent(31, "Amount");
			}
			));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(32, "\n            ");
			__builder2.OpenComponent<global::MudBlazor.MudTh>(33);
			__builder2.AddComponentParameter(34, "Class", "pl-0");
			__builder2.AddAttribute(35, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				__builder3.AddContent(36, "Managed");
			}
			));
			__builder2.CloseComponent();
		}
		));
		// The table invokes this template once per deduction, with context bound to that item. The
		// four cells must stay in the same order as the four header cells above.
		__builder.AddAttribute(37, "RowTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<global::PRIVETEC.Shared.DTOs.Check.Payroll.CheckPayrollItemDeduction>)((global::PRIVETEC.Shared.DTOs.Check.Payroll.CheckPayrollItemDeduction context) => (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
			__builder2.OpenComponent<global::MudBlazor.MudTd>(38);
			__builder2.AddComponentParameter(39, "Class", "pl-0");
			__builder2.AddAttribute(40, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				__builder3.AddContent(41, context.Description);
			}
			));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(42, "\n            ");
			__builder2.OpenComponent<global::MudBlazor.MudTd>(43);
			__builder2.AddComponentParameter(44, "Class", "pl-0");
			__builder2.AddAttribute(45, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				// The cell text is whatever the Description extension imported from
				// PRIVETEC.Shared.Extensions returns for the Type value.
				__builder3.AddContent(46, context.Type.Description());
			}
			));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(47, "\n            ");
			__builder2.OpenComponent<global::MudBlazor.MudTd>(48);
			__builder2.AddComponentParameter(49, "Class", "pl-0");
			__builder2.AddAttribute(50, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				// A null Amount yields a null string and an empty cell. Otherwise the "C" format
				// follows the current culture, so 42.5 appears as $42.50 under en-US.
				__builder3.AddContent(51, context.Amount?.ToString("C"));
			}
			));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(52, "\n            ");
			__builder2.OpenComponent<global::MudBlazor.MudTd>(53);
			__builder2.AddComponentParameter(54, "Class", "pl-0");
			__builder2.AddAttribute(55, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				// Managed goes through the object overload of AddContent, so it appears as its
				// ToString text.
				__builder3.AddContent(56, context.Managed);
			}
			));
			__builder2.CloseComponent();
		}
		)));
		__builder.CloseComponent();
		// This repeats the null check from the Items expression, because the table itself shows no
		// notice for an empty list. Any stops at the first element rather than counting the whole
		// collection.
		if (PayrollItem.Deductions is null || !PayrollItem.Deductions.Any())
		{
			__builder.OpenComponent<global::MudBlazor.MudText>(57);
			__builder.AddComponentParameter(58, "Class", "mt-2");
			__builder.AddComponentParameter(59, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
			__builder.AddComponentParameter(60, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Align>(global::MudBlazor.Align.Center));
			__builder.AddAttribute(61, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
				__builder2.AddMarkupContent(62, "\n            No Deductions\n        ");
			}
			));
			__builder.CloseComponent();
		}
		// Closes the outer div. Every Open call must be matched by a Close in nesting order, or
		// the render tree is malformed.
		__builder.CloseElement();
	}
}
