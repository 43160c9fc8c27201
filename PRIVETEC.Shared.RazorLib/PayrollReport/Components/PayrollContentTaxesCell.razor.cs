/*
 * Renders a payroll's taxes as two side-by-side columns, employee-paid taxes on the left and
 * company-paid on the right, followed by a second grid with each side's bold total under its
 * column. RenderTaxColumn filters Taxes by payer and groups them by ShortDescription. It and
 * RenderTotal both pass the matching taxes to RenderAmount, which sums, rounds and prints them.
 * Taxes is only queried inside the fragments, so amounts are computed at render time from the list
 * as it is then.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Enums.Check;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Components;

public class PayrollContentTaxesCell : ComponentBase
{
    /* Public Properties */
    [Parameter, EditorRequired]
    public List<CheckTax> Taxes { get; set; } = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        // Employee is rendered first so its taxes take the left half and company taxes the right;
        // the totals grid repeats the same order so each total lines up under its column.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            RenderTaxColumn(grid, CheckTaxPayer.Employee);
            RenderTaxColumn(grid, CheckTaxPayer.Company);
        }));
        builder.CloseComponent();

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "pt-2");
        builder.OpenComponent<MudGrid>(4);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(grid =>
        {
            RenderTotal(grid, CheckTaxPayer.Employee);
            RenderTotal(grid, CheckTaxPayer.Company);
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderTaxColumn(RenderTreeBuilder builder, CheckTaxPayer payer)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 6);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(column =>
        {
            // Groups keep the order in which each ShortDescription first appears. Several entries
            // with the same description collapse into one summed row, and a payer with no taxes
            // yields an empty column.
            foreach (var taxGroup in Taxes.Where(x => x.Payer == payer).GroupBy(x => x.ShortDescription))
            {
                column.OpenComponent<MudGrid>(3);
                column.AddAttribute(4, "ChildContent", (RenderFragment)(row =>
                {
                    row.OpenComponent<MudItem>(5);
                    row.AddComponentParameter(6, "Class", "pt-1");
                    row.AddComponentParameter(7, "xs", 6);
                    row.AddAttribute(8, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudText>(9);
                        item.AddComponentParameter(10, "Class", "no-wrap");
                        item.AddComponentParameter(11, "Typo", Typo.body2);
                        item.AddAttribute(12, "ChildContent", (RenderFragment)(text => text.AddContent(13, taxGroup.Key)));
                        item.CloseComponent();
                    }));
                    row.CloseComponent();

                    row.OpenComponent<MudItem>(14);
                    row.AddComponentParameter(15, "Class", "pt-1");
                    row.AddComponentParameter(16, "xs", 6);
                    row.AddAttribute(17, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudText>(18);
                        item.AddComponentParameter(19, "Align", Align.Right);
                        item.AddComponentParameter(20, "Typo", Typo.body2);
                        // Each loop iteration has its own taxGroup variable, so every deferred
                        // fragment sums its own group rather than the last one.
                        item.AddAttribute(21, "ChildContent", (RenderFragment)(text => RenderAmount(text, taxGroup)));
                        item.CloseComponent();
                    }));
                    row.CloseComponent();
                }));
                column.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    private void RenderTotal(RenderTreeBuilder builder, CheckTaxPayer payer)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 6);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(3);
            item.AddComponentParameter(4, "Align", Align.Right);
            item.AddComponentParameter(5, "Class", "fw-bold");
            item.AddComponentParameter(6, "Typo", Typo.body2);
            // If the payer has no taxes, the sum is zero and the total renders as an empty span.
            item.AddAttribute(7, "ChildContent", (RenderFragment)(text => RenderAmount(text, Taxes.Where(x => x.Payer == payer))));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private static void RenderAmount(RenderTreeBuilder builder, IEnumerable<CheckTax> taxes)
    {
        // Math.Round on decimal defaults to banker's rounding: entries 3.105 and 1.00 sum to
        // 4.105, which rounds to 4.10, not 4.11.
        var total = Math.Round(taxes.Sum(x => x.Amount), 2);
        builder.OpenElement(0, "span");
        // A zero total prints as blank rather than 0. Non-zero totals use decimal.ToString with
        // the current culture and no currency symbol, unlike the employee cell's ToCurrency
        // values.
        builder.AddContent(1, total != 0 ? total.ToString() : string.Empty);
        builder.CloseElement();
    }
}
