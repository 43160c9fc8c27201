/*
 * Shows a payroll preview's totals on a raised paper card as three labelled tables: Company,
 * Employees and Contractors. Each table has five equal 20% columns and one row of amounts taken
 * from Payroll.Totals. Column headings are fixed markup strings, while each amount cell is filled
 * on render with the current culture's currency format, so the heading order in each string has to
 * match the order of the value cells after it. The contractor table fills its two middle columns
 * with literal N/A cells, and each table ends with an extra body row holding one empty cell. The
 * component holds no state and rereads the Payroll parameter on every render.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Payroll.Components.PayrollPreview;

/// <summary>
/// Purely presentational with no lifecycle overrides, so it renders again only when the parent
/// supplies a new Payroll or re-renders.
/// </summary>
public class PayrollPreviewTotals : ComponentBase
{
    /// <summary>
    /// Sequence numbers run in source order from 0 to 134 and stay constant for each call site,
    /// which lets Blazor's diffing pair up frames between renders. Inserting a cell means picking
    /// numbers that don't collide with existing ones.
    /// </summary>
    protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Elevation 5 lifts the card above the page, while each inner table uses Elevation 0 so
        // the tables sit flat inside it.
        __builder.OpenComponent<global::MudBlazor.MudPaper>(0);
        __builder.AddAttribute(1, "Class", "pa-5 mt-12");
        __builder.AddAttribute(2, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(5));
        __builder.AddAttribute(3, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<global::MudBlazor.MudText>(4);
            __builder2.AddAttribute(5, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
            __builder2.AddAttribute(6, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.AddMarkupContent(7, "\n        Totals\n    ");
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(8, "\n    ");
            __builder2.OpenComponent<global::MudBlazor.MudDivider>(9);
            __builder2.AddAttribute(10, "Class", "mt-1 mb-3");
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(11, "\n\n    ");
            // The Company section uses mt-8 for a larger gap after the divider, and the two later
            // sections use mt-3.
            __builder2.OpenElement(12, "div");
            __builder2.AddAttribute(13, "class", "mt-8");
            __builder2.OpenComponent<global::MudBlazor.MudText>(14);
            // mb-n3 is a negative bottom margin in MudBlazor's spacing classes, which pulls the
            // table up under its bold subtitle.
            __builder2.AddAttribute(15, "Class", "mb-n3");
            __builder2.AddAttribute(16, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.subtitle1));
            __builder2.AddAttribute(17, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.AddMarkupContent(18, "<b>Company</b>");
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(19, "\n\n        ");
            // Not dense and without hover, so the single amounts row keeps normal height and does
            // not highlight under the pointer.
            __builder2.OpenComponent<global::MudBlazor.MudSimpleTable>(20);
            __builder2.AddAttribute(21, "Class", "");
            __builder2.AddAttribute(22, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(0));
            __builder2.AddAttribute(23, "Dense", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder2.AddAttribute(24, "Hover", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder2.AddAttribute(25, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // The headings are emitted as one static markup block and never change between
                // renders. The five 20% widths add up to the full table width, so a new column
                // means changing every width here and in the body cells.
                __builder3.AddMarkupContent(26, "<thead><tr><th class=\"pl-0\" style=\"width: 20%;\">Total Liability</th>\n                <th class=\"pl-0\" style=\"width: 20%;\">Cash Required</th>\n                <th class=\"pl-0\" style=\"width: 20%;\">Company Taxes</th>\n                <th class=\"pl-0\" style=\"width: 20%;\">Company Benefits</th>\n                <th class=\"pl-0\" style=\"width: 20%;\">Deductions</th></tr></thead>\n            ");
                __builder3.OpenElement(27, "tbody");
                __builder3.OpenElement(28, "tr");
                __builder3.OpenElement(29, "td");
                __builder3.AddAttribute(30, "class", "pl-0");
                __builder3.AddAttribute(31, "style", "width: 20%;");
                // Payroll and its Totals are dereferenced without null checks, so the parent must
                // pass a Payroll whose Totals is set before this renders. Each amount uses "C" for
                // the current culture's currency text, so 1234.5 becomes $1,234.50 under en-US.
                __builder3.AddContent(32, 
#nullable restore
Payroll.Totals.Liability.ToString("C")

#nullable disable
                );
                __builder3.CloseElement();
                __builder3.AddMarkupContent(33, "\n                ");
                __builder3.OpenElement(34, "td");
                __builder3.AddAttribute(35, "class", "pl-0");
                __builder3.AddAttribute(36, "style", "width: 20%;");
                __builder3.AddContent(37, 
#nullable restore
Payroll.Totals.CashRequirement.ToString("C")

#nullable disable
                );
                __builder3.CloseElement();
                __builder3.AddMarkupContent(38, "\n                ");
                __builder3.OpenElement(39, "td");
                __builder3.AddAttribute(40, "class", "pl-0");
                __builder3.AddAttribute(41, "style", "width: 20%;");
                __builder3.AddContent(42, 
#nullable restore
Payroll.Totals.CompanyTaxes.ToString("C")

#nullable disable
                );
                __builder3.CloseElement();
                __builder3.AddMarkupContent(43, "\n                ");
                __builder3.OpenElement(44, "td");
                __builder3.AddAttribute(45, "class", "pl-0");
                __builder3.AddAttribute(46, "style", "width: 20%;");
                __builder3.AddContent(47, 
#nullable restore
Payroll.Totals.CompanyBenefits.ToString("C")

#nullable disable
                );
                __builder3.CloseElement();
                __builder3.AddMarkupContent(48, "\n                ");
                __builder3.OpenElement(49, "td");
                __builder3.AddAttribute(50, "class", "pl-0");
                __builder3.AddAttribute(51, "style", "width: 20%;");
                // Under the Deductions heading, this cell shows the PostTaxDeductions total. Keep
                // the heading and the property in step if either one changes.
                __builder3.AddContent(52, 
#nullable restore
Payroll.Totals.PostTaxDeductions.ToString("C")

#nullable disable
                );
                __builder3.CloseElement();
                __builder3.CloseElement();
                __builder3.AddMarkupContent(53, "\n            ");
                // After the amounts row closes, a second body row with one empty cell is added. It
                // has no colspan, so it fills only the first of the five columns.
                __builder3.AddMarkupContent(54, "<tr><td class=\"pl-0\"></td></tr>");
                __builder3.CloseElement();
            }
            ));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(55, "\n\n    ");
            // The Employees section repeats the company layout: bold subtitle, flat non-dense
            // table, five headings, one amounts row and the trailing empty row.
            __builder2.OpenElement(56, "div");
            __builder2.AddAttribute(57, "class", "mt-3");
            __builder2.OpenComponent<global::MudBlazor.MudText>(58);
            __builder2.AddAttribute(59, "Class", "mb-n3");
            __builder2.AddAttribute(60, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.subtitle1));
            __builder2.AddAttribute(61, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.AddMarkupContent(62, "<b>Employees</b>");
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(63, "\n\n        ");
            __builder2.OpenComponent<global::MudBlazor.MudSimpleTable>(64);
            __builder2.AddAttribute(65, "Class", "");
            __builder2.AddAttribute(66, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(0));
            __builder2.AddAttribute(67, "Dense", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder2.AddAttribute(68, "Hover", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder2.AddAttribute(69, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // Employee headings run gross, net, taxes, benefits, reimbursements, and the td
                // cells below follow that same order.
                __builder3.AddMarkupContent(70, "<thead><tr><th class=\"pl-0\" style=\"width: 20%;\">Employee Gross</th>\n                <th class=\"pl-0\" style=\"width: 20%;\">Employee Net</th>\n                <th class=\"pl-0\" style=\"width: 20%;\">Employee Taxes</th>\n                <th class=\"pl-0\" style=\"width: 20%;\">Employee Benefits</th>\n                <th class=\"pl-0\" style=\"width: 20%;\">Employee Reimbursements</th></tr></thead>\n            ");
                __builder3.OpenElement(71, "tbody");
                __builder3.OpenElement(72, "tr");
                __builder3.OpenElement(73, "td");
                __builder3.AddAttribute(74, "class", "pl-0");
                __builder3.AddAttribute(75, "style", "width: 20%;");
                __builder3.AddContent(76, 
#nullable restore
Payroll.Totals.EmployeeGross.ToString("C")

#nullable disable
                );
                __builder3.CloseElement();
                __builder3.AddMarkupContent(77, "\n                ");
                __builder3.OpenElement(78, "td");
                __builder3.AddAttribute(79, "class", "pl-0");
                __builder3.AddAttribute(80, "style", "width: 20%;");
                __builder3.AddContent(81, 
#nullable restore
Payroll.Totals.EmployeeNet.ToString("C")

#nullable disable
                );
                __builder3.CloseElement();
                __builder3.AddMarkupContent(82, "\n                ");
                __builder3.OpenElement(83, "td");
                __builder3.AddAttribute(84, "class", "pl-0");
                __builder3.AddAttribute(85, "style", "width: 20%;");
                __builder3.AddContent(86, 
#nullable restore
Payroll.Totals.EmployeeTaxes.ToString("C")

#nullable disable
                );
                __builder3.CloseElement();
                __builder3.AddMarkupContent(87, "\n                ");
                __builder3.OpenElement(88, "td");
                __builder3.AddAttribute(89, "class", "pl-0");
                __builder3.AddAttribute(90, "style", "width: 20%;");
                __builder3.AddContent(91, 
#nullable restore
Payroll.Totals.EmployeeBenefits.ToString("C")

#nullable disable
                );
                __builder3.CloseElement();
                __builder3.AddMarkupContent(92, "\n                ");
                __builder3.OpenElement(93, "td");
                __builder3.AddAttribute(94, "class", "pl-0");
                __builder3.AddAttribute(95, "style", "width: 20%;");
                // This is the last amount in the employee row. The next CloseElement ends the row,
                // and the one after the extra row ends tbody.
                __builder3.AddContent(96, 
#nullable restore
Payroll.Totals.EmployeeReimbursements.ToString("C")

#nullable disable
                );
                __builder3.CloseElement();
                __builder3.CloseElement();
                __builder3.AddMarkupContent(97, "\n            ");
                __builder3.AddMarkupContent(98, "<tr><td class=\"pl-0\"></td></tr>");
                __builder3.CloseElement();
            }
            ));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(99, "\n\n    ");
            // The Contractors section uses the same five-column grid, so its columns line up under
            // the company and employee tables above.
            __builder2.OpenElement(100, "div");
            __builder2.AddAttribute(101, "class", "mt-3");
            __builder2.OpenComponent<global::MudBlazor.MudText>(102);
            __builder2.AddAttribute(103, "Class", "mb-n3");
            __builder2.AddAttribute(104, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.subtitle1));
            __builder2.AddAttribute(105, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.AddMarkupContent(106, "<b>Contractors</b>");
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(107, "\n\n        ");
            __builder2.OpenComponent<global::MudBlazor.MudSimpleTable>(108);
            __builder2.AddAttribute(109, "Class", "");
            __builder2.AddAttribute(110, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(0));
            __builder2.AddAttribute(111, "Dense", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder2.AddAttribute(112, "Hover", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder2.AddAttribute(113, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // The third and fourth headings are left blank, so gross, net and reimbursements
                // keep the first, second and fifth positions used by the other tables.
                __builder3.AddMarkupContent(114, "<thead><tr><th class=\"pl-0\" style=\"width: 20%;\">Contractor Gross</th>\n                <th class=\"pl-0\" style=\"width: 20%;\">Contractor Net</th>\n                <th class=\"pl-0\" style=\"width: 20%;\"></th>\n                <th class=\"pl-0\" style=\"width: 20%;\"></th>\n                <th class=\"pl-0\" style=\"width: 20%;\">Contractor Reimbursements</th></tr></thead>\n            ");
                __builder3.OpenElement(115, "tbody");
                __builder3.OpenElement(116, "tr");
                __builder3.OpenElement(117, "td");
                __builder3.AddAttribute(118, "class", "pl-0");
                __builder3.AddAttribute(119, "style", "width: 20%;");
                __builder3.AddContent(120, 
#nullable restore
Payroll.Totals.ContractorGross.ToString("C")

#nullable disable
                );
                __builder3.CloseElement();
                __builder3.AddMarkupContent(121, "\n                ");
                __builder3.OpenElement(122, "td");
                __builder3.AddAttribute(123, "class", "pl-0");
                __builder3.AddAttribute(124, "style", "width: 20%;");
                __builder3.AddContent(125, 
#nullable restore
Payroll.Totals.ContractorNet.ToString("C")

#nullable disable
                );
                __builder3.CloseElement();
                __builder3.AddMarkupContent(126, "\n                ");
                // These two cells are fixed markup with the literal text N/A, filling the blank
                // middle columns instead of showing amounts.
                __builder3.AddMarkupContent(127, "<td class=\"pl-0\" style=\"width: 20%;\">N/A</td>\n                ");
                __builder3.AddMarkupContent(128, "<td class=\"pl-0\" style=\"width: 20%;\">N/A</td>\n                ");
                __builder3.OpenElement(129, "td");
                __builder3.AddAttribute(130, "class", "pl-0");
                __builder3.AddAttribute(131, "style", "width: 20%;");
                // Contractor reimbursements land in the fifth column, the same position as
                // employee reimbursements above.
                __builder3.AddContent(132, 
#nullable restore
Payroll.Totals.ContractorReimbursements.ToString("C")

#nullable disable
                );
                __builder3.CloseElement();
                __builder3.CloseElement();
                __builder3.AddMarkupContent(133, "\n            ");
                __builder3.AddMarkupContent(134, "<tr><td class=\"pl-0\"></td></tr>");
                __builder3.CloseElement();
            }
            ));
            __builder2.CloseComponent();
            __builder2.CloseElement();
        }
        ));
        // Closes the MudPaper opened at the start. Every Open call in this method is matched by a
        // Close in reverse order, and a missing one would leave later frames nested inside the
        // wrong parent.
        __builder.CloseComponent();
    }

    #pragma warning disable 1591
        /// <summary>
        /// EditorRequired makes tooling warn when a parent leaves Payroll out. default! only quiets
        /// nullable analysis, so the value is null until the parent sets it.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        [global::Microsoft.AspNetCore.Components.EditorRequiredAttribute()]
        public CheckPayroll Payroll { get; set; } = default!;
    #pragma warning restore 1591
}
