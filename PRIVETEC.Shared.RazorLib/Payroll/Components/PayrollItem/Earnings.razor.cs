/*
 * Shows a payroll item's earnings in a MudTable with Earning, Rate, Hours and Amount columns, one
 * row per entry in PayrollItem.Earnings. A "No Earnings" line follows the table when that
 * collection is null or empty. For each row, the matching EarningCodeDto is looked up in
 * EarningCodes by earning code id, and that code's type together with the row's own type decides
 * whether a rate is shown. The rate is the stored pay rate for plain hourly rows, or one derived
 * from amount and hours for other hourly-type rows. Nothing is cached, so the lookup and
 * derivation run again on every render.
 */
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Payroll.Earning;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Payroll.Earnings;

namespace PRIVETEC.Shared.RazorLib.Payroll.Components.PayrollItem;

public class Earnings : ComponentBase
{
	/// <summary>
	/// This is read directly for the table items and the empty check, so the parent must set it.
	/// </summary>
	[Parameter, EditorRequired] public CheckPayrollItem PayrollItem { get; set; } = null!;
	/// <summary>
	/// Used only by the per-row lookup, which tolerates null through conditional access. A null
	/// list just means no code is ever found.
	/// </summary>
	[Parameter, EditorRequired] public List<EarningCodeDto> EarningCodes { get; set; } = null!;

	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		// Sequence numbers passed to the builder are fixed literals that the renderer uses for
		// diffing between renders. Keep them unique and ascending in source order when adding
		// markup.
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "mb-16");
		__builder.OpenComponent<global::MudBlazor.MudText>(2);
		__builder.AddComponentParameter(3, "Class", "fw-bold");
		__builder.AddComponentParameter(4, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
		__builder.AddAttribute(5, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
			__builder2.AddContent(6, "Earnings");
		}
		));
		__builder.CloseComponent();
		__builder.AddMarkupContent(7, "\n    ");
		__builder.OpenComponent<global::MudBlazor.MudDivider>(8);
		__builder.AddComponentParameter(9, "Class", "mt-1 mb-2");
		__builder.CloseComponent();
		__builder.AddMarkupContent(10, "\n    ");
		__builder.OpenComponent<global::MudBlazor.MudTable<global::PRIVETEC.Shared.DTOs.Check.Payroll.CheckEarning>>(11);
		// Null earnings become an empty sequence so the table renders with its header row only.
		__builder.AddComponentParameter(12, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IEnumerable<global::PRIVETEC.Shared.DTOs.Check.Payroll.CheckEarning>>(PayrollItem.Earnings ?? []));
		__builder.AddComponentParameter(13, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(0));
		__builder.AddComponentParameter(14, "Dense", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
		__builder.AddComponentParameter(15, "Hover", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
		__builder.AddComponentParameter(16, "Bordered", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
		__builder.AddComponentParameter(17, "Style", "background-color: transparent;");
		__builder.AddAttribute(18, "HeaderContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
			__builder2.OpenComponent<global::MudBlazor.MudTh>(19);
			__builder2.AddComponentParameter(20, "Class", "pl-0");
			__builder2.AddAttribute(21, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				__builder3.AddContent(22, "Earning");
			}
			));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(23, "\n            ");
			__builder2.OpenComponent<global::MudBlazor.MudTh>(24);
			__builder2.AddComponentParameter(25, "Class", "pl-0");
			__builder2.AddAttribute(26, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				__builder3.AddContent(27, "Rate");
			}
			));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(28, "\n            ");
			__builder2.OpenComponent<global::MudBlazor.MudTh>(29);
			__builder2.AddComponentParameter(30, "Class", "pl-0");
			__builder2.AddAttribute(31, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				__builder3.AddContent(32, "Hours");
			}
			));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(33, "\n            ");
			__builder2.OpenComponent<global::MudBlazor.MudTh>(34);
			__builder2.AddComponentParameter(35, "Class", "pl-0");
			__builder2.AddAttribute(36, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				__builder3.AddContent(37, "Amount");
			}
			));
			__builder2.CloseComponent();
		}
		));
		// Runs once per earning with context bound to that item. The cell order must match the
		// four header cells.
		__builder.AddAttribute(38, "RowTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<global::PRIVETEC.Shared.DTOs.Check.Payroll.CheckEarning>)((global::PRIVETEC.Shared.DTOs.Check.Payroll.CheckEarning context) => (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
			// A linear search for the first code whose CheckEarningCodeId equals the row's
			// EarningCode. The result is null when nothing matches or when EarningCodes is null,
			// and conditional access carries that null through the rate check.
			global::PRIVETEC.Shared.Payroll.Earning.EarningCodeDto? earningCode = EarningCodes?.FirstOrDefault(x => x.CheckEarningCodeId == context.EarningCode);
			__builder2.OpenComponent<global::MudBlazor.MudTd>(39);
			__builder2.AddComponentParameter(40, "Class", "pl-0");
			__builder2.AddAttribute(41, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				// Falls back to the Type value when Description is null, empty or whitespace. The
				// cast to object? gives both branches one type, and a null Type leaves the cell
				// empty.
				__builder3.AddContent(42, string.IsNullOrWhiteSpace(context.Description) ? (object?)context.Type : context.Description);
			}
			));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(43, "\n            ");
			__builder2.OpenComponent<global::MudBlazor.MudTd>(44);
			__builder2.AddComponentParameter(45, "Class", "pl-0");
			__builder2.AddAttribute(46, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				{
					// The rate cell gets content only if the row's type or the matched code's type
					// passes CheckHourlyType. Comparing with true turns a null result from a
					// missing type or code into false, which leaves the cell empty. For example, a
					// row with a null Type whose code has an hourly type still shows a rate,
					// through the derived branch.
					if (context.Type?.CheckHourlyType() == true || earningCode?.Type.CheckHourlyType() == true)
					{
						// Rows of exactly the Hourly type show the stored PayRate. Any other row
						// that passed the hourly check, including one that qualified only through
						// its earning code, shows a rate derived from Amount and Hours instead.
						if (context.Type == CheckEarningType.Hourly)
						{
							__builder3.OpenElement(47, "div");
							__builder3.AddContent(48, context.PayRate?.ToString("C"));
							__builder3.CloseElement();
						}
						else
						{
							// Effective rate is amount over hours, for example 600.00 / 40 =
							// 15.00, shown as currency. If either value is null the result is null
							// and the div is empty. Hours of exactly zero also leaves the div
							// empty, because decimal division does not produce infinity.
							__builder3.OpenElement(49, "div");
							__builder3.AddContent(50, (context.Hours == 0 ? null : context.Amount / context.Hours)?.ToString("C"));
							__builder3.CloseElement();
						}
					}
				}
			}
			));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(51, "\n            ");
			__builder2.OpenComponent<global::MudBlazor.MudTd>(52);
			__builder2.AddComponentParameter(53, "Class", "pl-0");
			__builder2.AddAttribute(54, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				// Hours is rendered through the object overload with default numeric formatting,
				// not as currency.
				__builder3.AddContent(55, context.Hours);
			}
			));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(56, "\n            ");
			__builder2.OpenComponent<global::MudBlazor.MudTd>(57);
			__builder2.AddComponentParameter(58, "Class", "pl-0");
			__builder2.AddAttribute(59, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
				// Uses the same currency formatting as the rate cell, and a null Amount gives an
				// empty cell.
				__builder3.AddContent(60, context.Amount?.ToString("C"));
			}
			));
			__builder2.CloseComponent();
		}
		)));
		__builder.CloseComponent();
		// Shown beneath the table, inside the same div, when there are no earnings to list. The
		// table itself still renders its header row above it.
		if (PayrollItem.Earnings is null || !PayrollItem.Earnings.Any())
		{
			__builder.OpenComponent<global::MudBlazor.MudText>(61);
			__builder.AddComponentParameter(62, "Class", "mt-2");
			__builder.AddComponentParameter(63, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
			__builder.AddComponentParameter(64, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Align>(global::MudBlazor.Align.Center));
			__builder.AddAttribute(65, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
				__builder2.AddMarkupContent(66, "\n            No Earnings\n        ");
			}
			));
			__builder.CloseComponent();
		}
		// Closes the outer div. Open and Close calls must stay paired and properly nested.
		__builder.CloseElement();
	}
}
