/*
 * Renders a payroll cell as two MudBlazor grids: itemized rows above, then a bold totals row in a
 * padded div. Deductions are grouped by description into one summed amount each, and benefits are
 * grouped by type with company and employee contributions in separate columns. Two static helpers
 * write label and amount items into whichever builder a grid fragment passes in, numbering frames
 * by offsets from a base sequence. Missing amounts count as zero in every sum.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Components;

public class PayrollContentDeductionsCell : ComponentBase
{
    /// <summary>
    /// Both lists are grouped and summed on each render, so a null list would throw there.
    /// </summary>
    [Parameter, EditorRequired]
    public List<CheckPayrollItemBenefit> Benefits { get; set; } = new List<CheckPayrollItemBenefit>();

    [Parameter, EditorRequired]
    public List<CheckPayrollItemDeduction> Deductions { get; set; } = new List<CheckPayrollItemDeduction>();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            // Each distinct description gives one row: a 6-column label plus a 6-column amount
            // fill the 12-column grid. For example, two "Tax" entries of 10 and null show one row
            // of 10.
            foreach (var deductionGroup in Deductions.GroupBy(x => x.Description))
            {
                RenderLabelItem(grid, 2, deductionGroup.Key);
                grid.AddMarkupContent(11, "\n        ");
                RenderAmountItem(grid, 12, 6, "pt-1", null, deductionGroup.Sum(x => x.Amount.GetValueOrDefault()));
            }

            foreach (var benefitGroup in Benefits.GroupBy(x => x.Type))
            {
                // The group key is cast to Enum so the enum Description extension supplies the
                // label text.
                RenderLabelItem(grid, 22, ((Enum)benefitGroup.Key).Description());
                grid.AddMarkupContent(31, "\n        ");
                // Company then employee contributions, each 3 columns wide, so with the 6-column
                // label the row adds up to 12.
                RenderAmountItem(grid, 32, 3, "pt-1", null, benefitGroup.Sum(x => x.CompanyContribution.GetValueOrDefault()));
                grid.AddMarkupContent(42, "\n        ");
                RenderAmountItem(grid, 43, 3, "pt-1", null, benefitGroup.Sum(x => x.EmployeeContribution.GetValueOrDefault()));
            }
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(53, "\n");

        builder.OpenElement(54, "div");
        builder.AddAttribute(55, "class", "pt-2");
        builder.OpenComponent<MudGrid>(56);
        builder.AddAttribute(57, "ChildContent", (RenderFragment)(grid =>
        {
            // Spanning 9 columns with right alignment puts the company total under the company
            // column.
            RenderAmountItem(grid, 58, 9, null, "fw-bold", Benefits.Sum(x => x.CompanyContribution.GetValueOrDefault()));
            grid.AddMarkupContent(68, "\n        ");
            // The employee-side total merges deductions with employee contributions. For example,
            // deductions of 10.50 and contributions of 4.25 give 14.75 under the employee column.
            RenderAmountItem(grid, 69, 3, null, "fw-bold", Deductions.Sum(x => x.Amount.GetValueOrDefault()) + Benefits.Sum(x => x.EmployeeContribution.GetValueOrDefault()));
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Uses frame sequences from the base through base+8, so each call needs its own base.
    /// </summary>
    private static void RenderLabelItem(RenderTreeBuilder builder, int sequence, string label)
    {
        builder.OpenComponent<MudItem>(sequence);
        builder.AddComponentParameter(sequence + 1, "Class", "pt-1");
        builder.AddComponentParameter(sequence + 2, "xs", 6);
        builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(sequence + 4);
            item.AddComponentParameter(sequence + 5, "Class", "no-wrap");
            item.AddComponentParameter(sequence + 6, "Typo", Typo.body2);
            item.AddAttribute(sequence + 7, "ChildContent", (RenderFragment)(content => content.AddContent(sequence + 8, label)));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private static void RenderAmountItem(RenderTreeBuilder builder, int sequence, int xs, string? itemClass, string? textClass, decimal amount)
    {
        builder.OpenComponent<MudItem>(sequence);
        // Optional parameters keep their fixed sequence slots even when skipped, so frame
        // numbering stays the same across renders.
        if (itemClass != null)
        {
            builder.AddComponentParameter(sequence + 1, "Class", itemClass);
        }
        builder.AddComponentParameter(sequence + 2, "xs", xs);
        builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(sequence + 4);
            item.AddComponentParameter(sequence + 5, "Align", Align.Right);
            if (textClass != null)
            {
                item.AddComponentParameter(sequence + 6, "Class", textClass);
            }
            item.AddComponentParameter(sequence + 7, "Typo", Typo.body2);
            item.AddAttribute(sequence + 8, "ChildContent", (RenderFragment)(content =>
            {
                // Rounds half to even, so 12.345 shows 12.34. Any amount that rounds to zero, such
                // as 0.004, renders an empty span.
                var rounded = Math.Round(amount, 2);
                content.OpenElement(sequence + 9, "span");
                content.AddContent(sequence + 10, rounded != decimal.Zero ? (object)rounded : "");
                content.CloseElement();
            }));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
