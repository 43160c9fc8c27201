/*
 * Renders one payroll cell as MudBlazor grids, writing the render tree by hand in BuildRenderTree.
 * Earnings are grouped by type into rows of label, summed hours and summed amount. Reimbursements
 * are grouped by description into rows of label and summed amount. A bold totals row follows in
 * its own padded div. Each sum is computed inside its text fragment, so it is recalculated
 * whenever that fragment renders. A sum of zero renders as empty text instead of 0.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Components;

public class PayrollContentEarningsCell : ComponentBase
{
    /// <summary>
    /// Starts as an empty list so the loops and sums below have something to run over even before
    /// the parent supplies a value.
    /// </summary>
    [Parameter, EditorRequired]
    public List<CheckEarning> Earnings { get; set; } = new();

    [Parameter, EditorRequired]
    public List<CheckReimbursement> Reimbursements { get; set; } = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals, and each loop iteration reuses the same ones.
        // Blazor's diffing treats them as source positions, so they must stay constant and in
        // increasing order rather than be generated at runtime.
        builder.OpenElement(0, "div");

        // GroupBy merges earnings of the same type into one row, in order of each type's first
        // appearance. For example, two earnings of one type with 40h/800 and 5h/100 become a
        // single row showing 45 and 900.
        foreach (var earnings in Earnings.GroupBy(x => x.Type))
        {
            builder.OpenComponent<MudGrid>(1);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
            {
                // The three items use xs=4 each, filling MudGrid's 12 columns. The reimbursement
                // rows and the totals row use the same column edges so their amounts line up.
                grid.OpenComponent<MudItem>(3);
                grid.AddComponentParameter(4, "Class", "pt-1");
                grid.AddComponentParameter(5, "xs", 4);
                grid.AddAttribute(6, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(7);
                    item.AddComponentParameter(8, "Class", "no-wrap");
                    item.AddComponentParameter(9, "Typo", Typo.body2);
                    item.AddAttribute(10, "ChildContent", (RenderFragment)(text =>
                    {
                        // The row label comes from the group's Type key through the Description
                        // extension.
                        text.AddContent(11, earnings.Key.Description());
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(12, "\n            ");

                grid.OpenComponent<MudItem>(13);
                grid.AddComponentParameter(14, "Class", "pt-1");
                grid.AddComponentParameter(15, "xs", 4);
                grid.AddAttribute(16, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(17);
                    item.AddComponentParameter(18, "Align", Align.Right);
                    item.AddComponentParameter(19, "Typo", Typo.body2);
                    item.AddAttribute(20, "ChildContent", (RenderFragment)(text =>
                    {
                        // Hours are summed over the group only, so each row shows its own type's
                        // hours.
                        var hours = earnings.Sum(x => x.Hours);
                        text.OpenElement(21, "span");
                        // The cast to object gives the conditional a common type between the
                        // number and the empty string.
                        text.AddContent(22, hours != 0 ? (object)hours.Normalize() : "");
                        text.CloseElement();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(23, "\n            ");

                grid.OpenComponent<MudItem>(24);
                grid.AddComponentParameter(25, "Class", "pt-1");
                grid.AddComponentParameter(26, "xs", 4);
                grid.AddAttribute(27, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(28);
                    item.AddComponentParameter(29, "Align", Align.Right);
                    item.AddComponentParameter(30, "Typo", Typo.body2);
                    item.AddAttribute(31, "ChildContent", (RenderFragment)(text =>
                    {
                        // Null amounts count as 0. The sum is rounded to two places before the
                        // zero test, so a group summing to 0.004 renders blank.
                        var amount = Math.Round(earnings.Sum(x => x.Amount.GetValueOrDefault()), 2);
                        text.OpenElement(32, "span");
                        text.AddContent(33, amount != 0 ? (object)amount : "");
                        text.CloseElement();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }

        // Reimbursements are grouped by their Description string, and the key is shown as-is as
        // the label.
        foreach (var reimbursement in Reimbursements.GroupBy(x => x.Description))
        {
            builder.OpenComponent<MudGrid>(34);
            builder.AddAttribute(35, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(36);
                grid.AddComponentParameter(37, "Class", "pt-1");
                // xs=8 spans the label across the earnings' label and hours columns, since
                // reimbursements carry no hours. This keeps the amount in the same right-hand
                // column as earnings amounts.
                grid.AddComponentParameter(38, "xs", 8);
                grid.AddAttribute(39, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(40);
                    item.AddComponentParameter(41, "Class", "no-wrap");
                    item.AddComponentParameter(42, "Typo", Typo.body2);
                    item.AddAttribute(43, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(44, reimbursement.Key);
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(45, "\n            ");

                grid.OpenComponent<MudItem>(46);
                grid.AddComponentParameter(47, "Class", "pt-1");
                grid.AddComponentParameter(48, "xs", 4);
                grid.AddAttribute(49, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(50);
                    item.AddComponentParameter(51, "Align", Align.Right);
                    item.AddComponentParameter(52, "Typo", Typo.body2);
                    item.AddAttribute(53, "ChildContent", (RenderFragment)(text =>
                    {
                        // Rounded the same way as the earnings amount, with nulls treated as 0.
                        var amount = Math.Round(reimbursement.Sum(x => x.Amount.GetValueOrDefault()), 2);
                        text.OpenElement(54, "span");
                        text.AddContent(55, amount != 0 ? (object)amount : "");
                        text.CloseElement();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }

        // Closes the div holding all grouped rows, so the totals render outside it.
        builder.CloseElement();
        builder.AddMarkupContent(56, "\n");

        builder.OpenElement(57, "div");
        builder.AddAttribute(58, "class", "pt-2");
        // The totals grid has no per-row grouping and sits in a separate div with top padding.
        builder.OpenComponent<MudGrid>(59);
        builder.AddAttribute(60, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(61);
            // This item is xs=8 and right-aligned, so the hours total ends at the same right edge
            // as the hours column above it (4 label + 4 hours).
            grid.AddComponentParameter(62, "xs", 8);
            grid.AddAttribute(63, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(64);
                item.AddComponentParameter(65, "Align", Align.Right);
                item.AddComponentParameter(66, "Class", "fw-bold");
                item.AddComponentParameter(67, "Typo", Typo.body2);
                item.AddAttribute(68, "ChildContent", (RenderFragment)(text =>
                {
                    // Total hours come from earnings only, summed over all of them rather than
                    // from the grouped rows.
                    var totalHours = Earnings.Sum(x => x.Hours);
                    text.OpenElement(69, "span");
                    text.AddContent(70, totalHours != 0 ? (object)totalHours.Normalize() : "");
                    text.CloseElement();
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(71, "\n        ");

            grid.OpenComponent<MudItem>(72);
            grid.AddComponentParameter(73, "xs", 4);
            grid.AddAttribute(74, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(75);
                item.AddComponentParameter(76, "Align", Align.Right);
                item.AddComponentParameter(77, "Class", "fw-bold");
                item.AddComponentParameter(78, "Typo", Typo.body2);
                item.AddAttribute(79, "ChildContent", (RenderFragment)(text =>
                {
                    // The grand total adds raw earnings and reimbursement sums and rounds once. It
                    // can therefore differ from the rounded row values; two rows of 0.004 each
                    // show blank, yet the total 0.008 rounds to 0.01.
                    var total = Math.Round(
                        Earnings.Sum(x => x.Amount.GetValueOrDefault())
                        + Reimbursements.Sum(x => x.Amount.GetValueOrDefault()), 2);
                    text.OpenElement(80, "span");
                    // Same blank-on-zero rule as the rows, so an empty cell renders no totals
                    // text.
                    text.AddContent(81, total != 0 ? (object)total : "");
                    text.CloseElement();
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }
}
