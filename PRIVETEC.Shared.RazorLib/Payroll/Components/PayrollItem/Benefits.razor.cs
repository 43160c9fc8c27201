/*
 * Renders one payroll item's benefits as a titled, dense, hover-highlighted table with
 * description, type, company contribution and employee contribution columns, read from the
 * PayrollItem parameter on each render. A null benefits list is swapped for an empty list, so the
 * table still shows its header row. A centered "No Benefits" line is added after the table
 * whenever the list is null or empty. The component keeps no state of its own and redraws from
 * whatever item the parent passes in.
 */
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Payroll.Components.PayrollItem;

/// <summary>
/// Has no lifecycle overrides or event handlers, so its output changes only when the parent sets a
/// new PayrollItem and re-renders.
/// </summary>
public class Benefits : ComponentBase
{
    /// <summary>
    /// Each sequence number is fixed to its call site and they rise in source order, which lets
    /// Blazor's diffing match frames between renders. Any added element needs its own unused number
    /// rather than one reused inside the conditional block below.
    /// </summary>
    protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "mb-16");
        __builder.OpenComponent<global::MudBlazor.MudText>(2);
        __builder.AddAttribute(3, "Class", "fw-bold");
        __builder.AddAttribute(4, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
        __builder.AddAttribute(5, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.AddContent(6, "Benefits");
        }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(7, "\n    ");
        __builder.OpenComponent<global::MudBlazor.MudDivider>(8);
        __builder.AddAttribute(9, "Class", "mt-1 mb-2");
        __builder.CloseComponent();
        __builder.AddMarkupContent(10, "\n    ");
        __builder.OpenComponent<global::MudBlazor.MudTable<global::PRIVETEC.Shared.DTOs.Check.Payroll.CheckPayrollItemBenefit>>(11);
        // The null-coalescing fallback means MudTable never receives null. PayrollItem itself is
        // dereferenced here with no check, so a parent that omits the required parameter gets a
        // NullReferenceException at render.
        __builder.AddAttribute(12, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IEnumerable<global::PRIVETEC.Shared.DTOs.Check.Payroll.CheckPayrollItemBenefit>>(PayrollItem.Benefits ?? new List<CheckPayrollItemBenefit>()));
        __builder.AddAttribute(13, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(0));
        __builder.AddAttribute(14, "Dense", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
        __builder.AddAttribute(15, "Hover", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
        __builder.AddAttribute(16, "Style", "background-color: transparent;");
        // Four header cells, each with pl-0 to drop left padding. Their order must match the four
        // MudTd cells in RowTemplate below, or labels and values drift apart.
        __builder.AddAttribute(17, "HeaderContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<global::MudBlazor.MudTh>(18);
            __builder2.AddAttribute(19, "Class", "pl-0");
            __builder2.AddAttribute(20, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.AddContent(21, "Description");
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(22, "\n            ");
            __builder2.OpenComponent<global::MudBlazor.MudTh>(23);
            __builder2.AddAttribute(24, "Class", "pl-0");
            __builder2.AddAttribute(25, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.AddContent(26, "Type");
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(27, "\n            ");
            __builder2.OpenComponent<global::MudBlazor.MudTh>(28);
            __builder2.AddAttribute(29, "Class", "pl-0");
            __builder2.AddAttribute(30, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.AddContent(31, "Company");
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(32, "\n            ");
            __builder2.OpenComponent<global::MudBlazor.MudTh>(33);
            __builder2.AddAttribute(34, "Class", "pl-0");
            __builder2.AddAttribute(35, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.AddContent(36, "Employee");
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        // RowTemplate is invoked once per benefit, with context bound to that
        // CheckPayrollItemBenefit.
        __builder.AddAttribute(37, "RowTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<PRIVETEC.Shared.DTOs.Check.Payroll.CheckPayrollItemBenefit>)((context) => (__builder2) => {
            __builder2.OpenComponent<global::MudBlazor.MudTd>(38);
            __builder2.AddAttribute(39, "Class", "pl-0");
            __builder2.AddAttribute(40, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.AddContent(41, 
#nullable restore
  context.Description

#nullable disable
                );
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(42, "\n            ");
            __builder2.OpenComponent<global::MudBlazor.MudTd>(43);
            __builder2.AddAttribute(44, "Class", "pl-0");
            __builder2.AddAttribute(45, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // The type value becomes display text through the Description extension from the
                // shared extensions namespace rather than its default ToString.
                __builder3.AddContent(46, 
#nullable restore
              context.Type.Description()

#nullable disable
                );
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(47, "\n            ");
            __builder2.OpenComponent<global::MudBlazor.MudTd>(48);
            __builder2.AddAttribute(49, "Class", "pl-0");
            __builder2.AddAttribute(50, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
#nullable restore
 // The null-conditional call yields null when no company contribution is set, so the cell renders
 // empty rather than as zero. Otherwise the value uses the current culture's currency format, so
 // 125.5 shows as $125.50 under en-US.
 __builder3.AddContent(51, context.CompanyContribution?.ToString("C"));

#nullable disable
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(52, "\n            ");
            __builder2.OpenComponent<global::MudBlazor.MudTd>(53);
            __builder2.AddAttribute(54, "Class", "pl-0");
            __builder2.AddAttribute(55, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
#nullable restore
 // Same rule as the company column: a missing employee contribution leaves the cell blank, and a
 // present one is shown as currency.
 __builder3.AddContent(56, context.EmployeeContribution?.ToString("C") );

#nullable disable
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
#nullable restore
     // The null test must come first because || short-circuits, so Any() is never called on a null
     // list. With the fallback above, a null or empty list gives a header-only table followed by
     // this message.
     if (PayrollItem.Benefits == null || PayrollItem.Benefits.Any() is false)
    {

#nullable disable
        // Sits after the closed table but inside the outer div, so the message appears directly
        // beneath the empty table's header row.
        __builder.OpenComponent<global::MudBlazor.MudText>(57);
        __builder.AddAttribute(58, "Class", "mt-2");
        __builder.AddAttribute(59, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
        __builder.AddAttribute(60, "Align", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Align>(global::MudBlazor.Align.Center));
        __builder.AddAttribute(61, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.AddMarkupContent(62, "\n            No Benefits\n        ");
        }
        ));
        __builder.CloseComponent();
#nullable restore
    }

#nullable disable
        __builder.CloseElement();
    }

#pragma warning disable 1591
        /// <summary>
        /// EditorRequired makes tooling warn when a parent omits this. The default! initializer
        /// only silences nullable warnings and leaves the value null until it is set.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        [global::Microsoft.AspNetCore.Components.EditorRequiredAttribute()]
        public CheckPayrollItem PayrollItem { get; set; } = default!;
#pragma warning restore 1591
}
