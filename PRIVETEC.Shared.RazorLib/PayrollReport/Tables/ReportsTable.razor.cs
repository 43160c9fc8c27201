/*
 * Renders a fixed MudBlazor table of seven payroll reports, with one row per report and two cells
 * per row: a link and a plain-text description. The component has no parameters, no injected
 * services and no state, so every render produces the same tree. Each link's address and visible
 * text both come from the same PayrollRoutes entry, which is read once for the address and again
 * for the text. Rows are built in one straight pass inside the table's child content, so the order
 * of the rows on screen matches the order of the code.
 */
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Client;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Fluxor;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Routing;
using Blazored.LocalStorage;
using MudBlazor;
using FluentValidation;
using System.Linq.Expressions;
using System.ComponentModel;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Tables;

/// <summary>
/// Has no members other than the render method, so re-rendering it has no effect beyond rebuilding
/// the same markup.
/// </summary>
public class ReportsTable : ComponentBase
{
    /// <summary>
    /// Every open call is paired with a close call in nested order, and each builder call carries a
    /// fixed sequence number that Blazor's diffing uses to match frames between renders; reusing or
    /// reordering those numbers would make updates mismatch frames.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudBlazor.MudSimpleTable>(0);
        // Rows keep full height (Dense false) and highlight under the pointer (Hover true).
        __builder.AddComponentParameter(1, "Dense", RuntimeHelpers.TypeCheck<bool>(false));
        __builder.AddComponentParameter(2, "Hover", RuntimeHelpers.TypeCheck<bool>(true));
        // The whole table body is supplied as the table's child content, using a nested builder
        // rather than the outer one.
        __builder.AddAttribute(3, "ChildContent", (RenderFragment)((__builder2) => {
            // The header row is static, so it is emitted as one markup block with a single
            // sequence number instead of element-by-element frames.
            __builder2.AddMarkupContent(4, "<thead><tr><th>Name</th>\n        <th>Description</th></tr></thead>\n    ");
            // Each row below uses nine consecutive sequence numbers: the first row spans 6 to 14
            // and the second spans 15 to 23, ending with the whitespace markup after the row.
            __builder2.OpenElement(5, "tbody");
            __builder2.OpenElement(6, "tr");
            __builder2.OpenElement(7, "td");
            __builder2.OpenComponent<MudBlazor.MudLink>(8);
            // These first three report routes are methods, each called here with null, and the
            // call is repeated for the link's title.
            __builder2.AddComponentParameter(9, "Href", RuntimeHelpers.TypeCheck<string>(PayrollRoutes.ReportPayrollSummary(null).Url));
            // The link text is a separate child fragment, so the title lookup runs when that
            // fragment renders.
            __builder2.AddAttribute(10, "ChildContent", (RenderFragment)((__builder3) => {
                __builder3.AddContent(11, (object?)PayrollRoutes.ReportPayrollSummary(null).Title);
            }));
            // Closes the link component before its cell element; swapping these two close calls
            // would break the nesting.
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(12, "\n        ");
            // The description is emitted as raw markup, not as escaped text.
            __builder2.AddMarkupContent(13, "<td>This report contains the summed employee and contractor earnings and taxes for the report period</td>");
            // Ends the first row; the next row repeats the same pattern of link cell, whitespace
            // and description cell.
            __builder2.CloseElement();
            __builder2.AddMarkupContent(14, "\n    ");
            __builder2.OpenElement(15, "tr");
            __builder2.OpenElement(16, "td");
            __builder2.OpenComponent<MudBlazor.MudLink>(17);
            __builder2.AddComponentParameter(18, "Href", RuntimeHelpers.TypeCheck<string>(PayrollRoutes.ReportPayrollDetails(null).Url));
            __builder2.AddAttribute(19, "ChildContent", (RenderFragment)((__builder3) => {
                __builder3.AddContent(20, (object?)PayrollRoutes.ReportPayrollDetails(null).Title);
            }));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(21, "\n        ");
            __builder2.AddMarkupContent(22, "<td>This report contains the employee and contractor earnings and taxes for the report period by payroll</td>");
            __builder2.CloseElement();
            __builder2.AddMarkupContent(23, "\n    ");
            __builder2.OpenElement(24, "tr");
            __builder2.OpenElement(25, "td");
            __builder2.OpenComponent<MudBlazor.MudLink>(26);
            __builder2.AddComponentParameter(27, "Href", RuntimeHelpers.TypeCheck<string>(PayrollRoutes.ReportEarningsDetails(null).Url));
            __builder2.AddAttribute(28, "ChildContent", (RenderFragment)((__builder3) => {
                __builder3.AddContent(29, (object?)PayrollRoutes.ReportEarningsDetails(null).Title);
            }));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(30, "\n        ");
            __builder2.AddMarkupContent(31, "<td>This report contains the employee and contractor earnings for the report period by payroll, workplace, and pay rate</td>");
            __builder2.CloseElement();
            __builder2.AddMarkupContent(32, "\n    ");
            __builder2.OpenElement(33, "tr");
            __builder2.OpenElement(34, "td");
            __builder2.OpenComponent<MudBlazor.MudLink>(35);
            // From this row onward the routes are properties, not methods, so no argument is
            // passed.
            __builder2.AddComponentParameter(36, "Href", RuntimeHelpers.TypeCheck<string>(PayrollRoutes.ReportLiabilities.Url));
            __builder2.AddAttribute(37, "ChildContent", (RenderFragment)((__builder3) => {
                __builder3.AddContent(38, (object?)PayrollRoutes.ReportLiabilities.Title);
            }));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(39, "\n        ");
            __builder2.AddMarkupContent(40, "<td>This report contains a summary of all liabilities for the report period including: net pay, benefits, and taxes.</td>");
            __builder2.CloseElement();
            __builder2.AddMarkupContent(41, "\n    ");
            __builder2.OpenElement(42, "tr");
            __builder2.OpenElement(43, "td");
            __builder2.OpenComponent<MudBlazor.MudLink>(44);
            __builder2.AddComponentParameter(45, "Href", RuntimeHelpers.TypeCheck<string>(PayrollRoutes.ReportMonthlyPayroll.Url));
            __builder2.AddAttribute(46, "ChildContent", (RenderFragment)((__builder3) => {
                __builder3.AddContent(47, (object?)PayrollRoutes.ReportMonthlyPayroll.Title);
            }));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(48, "\n        ");
            __builder2.AddMarkupContent(49, "<td>This report contains a summary of payrolls by month over the chosen report period. Including: net pay, benefits, and taxes.</td>");
            __builder2.CloseElement();
            __builder2.AddMarkupContent(50, "\n    ");
            __builder2.OpenElement(51, "tr");
            __builder2.OpenElement(52, "td");
            __builder2.OpenComponent<MudBlazor.MudLink>(53);
            __builder2.AddComponentParameter(54, "Href", RuntimeHelpers.TypeCheck<string>(PayrollRoutes.ReportWorkplaceLiabilities.Url));
            __builder2.AddAttribute(55, "ChildContent", (RenderFragment)((__builder3) => {
                __builder3.AddContent(56, (object?)PayrollRoutes.ReportWorkplaceLiabilities.Title);
            }));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(57, "\n        ");
            // Because this cell is inserted as markup, its ampersand reaches the browser unescaped
            // rather than being encoded as text.
            __builder2.AddMarkupContent(58, "<td>This report contains a summary & comparison of earnings across your workplaces</td>");
            __builder2.CloseElement();
            __builder2.AddMarkupContent(59, "\n    ");
            __builder2.OpenElement(60, "tr");
            __builder2.OpenElement(61, "td");
            __builder2.OpenComponent<MudBlazor.MudLink>(62);
            __builder2.AddComponentParameter(63, "Href", RuntimeHelpers.TypeCheck<string>(PayrollRoutes.ReportEmployeeEarnings.Url));
            __builder2.AddAttribute(64, "ChildContent", (RenderFragment)((__builder3) => {
                __builder3.AddContent(65, (object?)PayrollRoutes.ReportEmployeeEarnings.Title);
            }));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(66, "\n        ");
            // The last description is followed directly by the closing calls, with no trailing
            // whitespace markup.
            __builder2.AddMarkupContent(67, "<td>This report contains a summary of all payments, benefits, deductions, and taxes associated with the chosen employee</td>");
            __builder2.CloseElement();
            // The first call closes the final row and the second closes tbody, so the child
            // fragment ends balanced.
            __builder2.CloseElement();
        }));
        // Closes the table component opened at the start of the method; this is the last frame of
        // the tree.
        __builder.CloseComponent();
    }
}
