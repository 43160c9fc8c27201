/*
 * Renders a read-only summary of one company benefit as two MudBlazor sections, general
 * information and contribution information. Each section has a bold heading, a divider and a grid
 * of label and value fields. BuildRenderTree builds the tree by hand and hands off to small static
 * helpers. Each helper uses a block of consecutive sequence numbers starting from a number the
 * caller passes, so every call site keeps fixed, non-overlapping numbers across renders. Field
 * values are render fragments that read Benefit when rendered, and every access uses
 * null-conditional operators, so a missing benefit or property renders as empty text.
 */
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Benefit.Components;

public class CompanyBenefitDetails : ComponentBase
{
    /// <summary>
    /// Abbreviated month name, two-digit day and four-digit year; the month name follows the
    /// current culture.
    /// </summary>
    private const string DateFormat = "MMM dd, yyyy";

    [Parameter, EditorRequired] public DTOs.Check.Benefit.CheckCompanyBenefit Benefit { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");

        RenderHeading(builder, 1, "General Information");
        builder.AddMarkupContent(6, "\n    ");
        RenderDivider(builder, 7);
        builder.AddMarkupContent(9, "\n    ");

        builder.OpenComponent<MudGrid>(10);
        builder.AddComponentParameter(11, "Class", "mb-12");
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(grid =>
        {
            // With sm null the item spans the full row at every width. This call uses sequences 13
            // to 24, and its value fragment takes 25.
            RenderField(grid, 13, null, "\n            ", "Description",
                b => b.AddContent(25, Benefit?.Description));
            grid.AddMarkupContent(26, "\n        ");
            RenderField(grid, 27, 6, "\n            ", "Period Start",
                b => b.AddContent(40, Benefit?.EffectiveStart?.ToString(DateFormat)));
            grid.AddMarkupContent(41, "\n        ");
            RenderField(grid, 42, 6, "\n            ", "Period End",
                b => b.AddContent(55, Benefit?.EffectiveEnd?.ToString(DateFormat)));
            grid.AddMarkupContent(56, "\n        ");
            RenderField(grid, 57, 6, "\n            ", "Type",
                b => b.AddContent(70, Benefit?.BenefitType.Description()));
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(71, "\n\n    ");

        RenderHeading(builder, 72, "Contribution Information");
        builder.AddMarkupContent(77, "\n    ");
        RenderDivider(builder, 78);
        builder.AddMarkupContent(80, "\n    ");

        builder.OpenComponent<MudGrid>(81);
        builder.AddComponentParameter(82, "Class", "mb-12");
        builder.AddAttribute(83, "ChildContent", (RenderFragment)(grid =>
        {
            RenderField(grid, 84, null, "\n            ", "Contribution Period",
                b => b.AddContent(96, Benefit?.Period is null ? "None" : Benefit?.Period.Description()));

            // When a contribution period is set, per-period amounts are shown and the return skips
            // the company and employee contribution fields. Otherwise those two fields appear
            // instead.
            if (Benefit?.Period is not null)
            {
                RenderField(grid, 97, 6, "\n                ", "Company Period Amount",
                    b => b.AddContent(110, Benefit?.CompanyPeriodAmount?.ToString("C")));
                grid.AddMarkupContent(111, "\n            ");
                RenderField(grid, 112, 6, "\n                ", "Employee Period Amount",
                    b => b.AddContent(125, Benefit?.EmployeePeriodAmount?.ToString("C")));
                return;
            }

            RenderField(grid, 126, 6, "\n                ", "Company Contribution", RenderCompanyContribution);
            grid.AddMarkupContent(143, "\n            ");
            RenderField(grid, 144, 6, "\n                ", "Employee Contribution", RenderEmployeeContribution);
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Uses sequence through sequence + 4, so the caller's next number must be at least five
    /// higher, as 1 to 5 followed by 6.
    /// </summary>
    private static void RenderHeading(RenderTreeBuilder builder, int sequence, string text)
    {
        builder.OpenComponent<MudText>(sequence);
        builder.AddComponentParameter(sequence + 1, "Class", "fw-bold");
        builder.AddComponentParameter(sequence + 2, "Typo", Typo.subtitle1);
        builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(b => b.AddContent(sequence + 4, text)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses two sequence numbers, sequence and sequence + 1.
    /// </summary>
    private static void RenderDivider(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenComponent<MudDivider>(sequence);
        builder.AddComponentParameter(sequence + 1, "Class", "mt-1 mb-2");
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses sequence numbers from sequence upward: one for the item, one for sm if given, one for
    /// xs, one for the content attribute, then nine inside the item. For example, sequence 27 with
    /// sm 6 gives sm 28, xs 29, content 30 and inner 31 to 39, leaving 40 for the caller's value
    /// fragment.
    /// </summary>
    private static void RenderField(RenderTreeBuilder builder, int sequence, int? sm, string indent, string label, RenderFragment value)
    {
        var next = sequence + 1;
        builder.OpenComponent<MudItem>(sequence);
        if (sm.HasValue)
        {
            builder.AddComponentParameter(next++, "sm", sm.Value);
        }
        builder.AddComponentParameter(next++, "xs", 12);
        var content = next++;
        // The lambda captures next after its last increment, so the inner components start right
        // after the content attribute's number.
        builder.AddAttribute(content, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(next);
            item.AddComponentParameter(next + 1, "Class", "fw-bold");
            item.AddComponentParameter(next + 2, "Typo", Typo.body1);
            item.AddAttribute(next + 3, "ChildContent", (RenderFragment)(b => b.AddContent(next + 4, label)));
            item.CloseComponent();
            item.AddMarkupContent(next + 5, indent);
            item.OpenComponent<MudText>(next + 6);
            item.AddComponentParameter(next + 7, "Typo", Typo.body1);
            item.AddAttribute(next + 8, "ChildContent", value);
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderCompanyContribution(RenderTreeBuilder builder)
    {
        // A fixed amount takes precedence. The percentage is shown only when no amount is set,
        // inside a span with a trailing percent sign.
        if (Benefit?.CompanyContributionAmount is not null)
        {
            builder.AddContent(139, Benefit?.CompanyContributionAmount?.ToString("C"));
            return;
        }

        builder.OpenElement(140, "span");
        builder.AddContent(141, Benefit?.CompanyContributionPercent);
        builder.AddContent(142, "%");
        builder.CloseElement();
    }

    private void RenderEmployeeContribution(RenderTreeBuilder builder)
    {
        // Same rule as the company side, with its own range 157 to 160 so the two fragments never
        // share numbers.
        if (Benefit?.EmployeeContributionAmount is not null)
        {
            builder.AddContent(157, Benefit?.EmployeeContributionAmount?.ToString("C"));
            return;
        }

        builder.OpenElement(158, "span");
        builder.AddContent(159, Benefit?.EmployeeContributionPercent);
        builder.AddContent(160, "%");
        builder.CloseElement();
    }
}
