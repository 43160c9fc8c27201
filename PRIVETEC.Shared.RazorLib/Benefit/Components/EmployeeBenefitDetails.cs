/*
 * Renders a read-only summary of a CheckBenefit as two MudBlazor sections, "General Information"
 * and "Contribution Information", built by hand in BuildRenderTree rather than from Razor markup.
 * BuildRenderTree opens a div and calls AddSection twice. Each section places one Render method
 * inside a MudGrid, and that method calls AddField once per labelled value. The value fragments
 * read Benefit each time they render, and format dates with DateFormat and money with the current
 * culture's currency format.
 */
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models.Check;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System.Text.Json;

namespace PRIVETEC.Shared.RazorLib.Benefit.Components;

public class EmployeeBenefitDetails : ComponentBase
{
    /// <summary>
    /// Abbreviated month name, two-digit day, comma, then four-digit year.
    /// </summary>
    private const string DateFormat = "MMM dd, yyyy";

    [Parameter,EditorRequired]
        public CheckBenefit Benefit { get; set; } = null!;
        [Parameter,EditorRequired]
        public EmployeeDto Employee { get; set; } = null!;

    /// <summary>
    /// Sequence numbers must stay fixed per call site so Blazor's diff can match frames across
    /// renders. The first section uses 1 to 11, the markup uses 20 and the second section uses 21
    /// to 31, so no numbers overlap.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        AddSection(builder, 1, "General Information", RenderGeneralInformation);
        builder.AddMarkupContent(20, "\n\n    ");
        AddSection(builder, 21, "Contribution Information", RenderContributionInformation);
        builder.CloseElement();
    }

    /// <summary>
    /// Uses sequence through sequence+10, so callers must leave that gap between calls. The title
    /// renders as a bold subtitle, followed by a divider and then a grid whose child content is the
    /// given fragment.
    /// </summary>
    private static void AddSection(RenderTreeBuilder builder, int sequence, string title, RenderFragment content)
    {
        builder.OpenComponent<MudText>(sequence);
        builder.AddComponentParameter(sequence + 1, "Class", "fw-bold");
        builder.AddComponentParameter(sequence + 2, "Typo", Typo.subtitle1);
        builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(text => text.AddContent(0, title)));
        builder.CloseComponent();
        builder.AddMarkupContent(sequence + 4, "\n    ");
        builder.OpenComponent<MudDivider>(sequence + 5);
        builder.AddComponentParameter(sequence + 6, "Class", "mt-1 mb-2");
        builder.CloseComponent();
        builder.AddMarkupContent(sequence + 7, "\n    ");
        builder.OpenComponent<MudGrid>(sequence + 8);
        builder.AddComponentParameter(sequence + 9, "Class", "mb-12");
        builder.AddAttribute(sequence + 10, "ChildContent", content);
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses sequence through sequence+3, and callers step by 20 between fields. With fullWidth the
    /// sm breakpoint is omitted, so the item spans all 12 columns at every size. Otherwise it takes
    /// half the row from sm upward.
    /// </summary>
    private static void AddField(RenderTreeBuilder builder, int sequence, string label, RenderFragment value, bool fullWidth = false)
    {
        builder.OpenComponent<MudItem>(sequence);
        if (!fullWidth)
        {
            builder.AddComponentParameter(sequence + 1, "sm", 6);
        }
        builder.AddComponentParameter(sequence + 2, "xs", 12);
        // Nested fragments get their own builder, so their sequence numbers start again at 0
        // without clashing with the outer ones.
        builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(0);
            item.AddComponentParameter(1, "Class", "fw-bold");
            item.AddComponentParameter(2, "Typo", Typo.body1);
            item.AddAttribute(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, label)));
            item.CloseComponent();
            item.AddMarkupContent(4, "\n            ");
            item.OpenComponent<MudText>(5);
            item.AddComponentParameter(6, "Typo", Typo.body1);
            item.AddAttribute(7, "ChildContent", value);
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderGeneralInformation(RenderTreeBuilder builder)
    {
        // A null Description reaches AddContent as null and renders no text, leaving the label
        // alone.
        AddField(builder, 0, "Description", text => text.AddContent(0, Benefit?.Description), fullWidth: true);
        builder.AddMarkupContent(10, "\n        ");
        AddField(builder, 20, "Period Start", RenderEffectiveStart);
        builder.AddMarkupContent(30, "\n        ");
        AddField(builder, 40, "Period End", RenderEffectiveEnd);
        builder.AddMarkupContent(50, "\n        ");
        AddField(builder, 60, "Type", RenderBenefitType);
        // Only HSA benefits get the limit field. Its sequence number 80 is fixed, so the other
        // fields keep their numbers whether or not it is emitted.
        if (Benefit.BenefitType == CheckBenefitType.HSA)
        {
            AddField(builder, 80, "Contribution Limit", RenderHsaContributionLimit);
        }
    }

    private void RenderContributionInformation(RenderTreeBuilder builder)
    {
        AddField(builder, 0, "Contribution Period", RenderContributionPeriod, fullWidth: true);
        // A set Period switches to per-period amounts and returns early. Otherwise the fixed or
        // percent contribution fields are shown instead.
        if (Benefit?.Period is not null)
        {
            AddField(builder, 20, "Company Period Amount", RenderCompanyPeriodAmount);
            builder.AddMarkupContent(30, "\n            ");
            AddField(builder, 40, "Employee Period Amount", RenderEmployeePeriodAmount);
            return;
        }
        AddField(builder, 60, "Company Contribution", RenderCompanyContribution);
        builder.AddMarkupContent(70, "\n            ");
        AddField(builder, 80, "Employee Contribution", RenderEmployeeContribution);
    }

    private void RenderEffectiveStart(RenderTreeBuilder builder)
    {
        builder.AddContent(0, Benefit?.EffectiveStart?.ToString(DateFormat));
    }

    private void RenderEffectiveEnd(RenderTreeBuilder builder)
    {
        builder.AddContent(0, Benefit?.EffectiveEnd?.ToString(DateFormat));
    }

    private void RenderBenefitType(RenderTreeBuilder builder)
    {
        builder.AddContent(0, Benefit?.BenefitType.Description());
    }

    private void RenderHsaContributionLimit(RenderTreeBuilder builder)
    {
        builder.AddContent(0, Benefit?.HSAContributionLimit.Description());
    }

    private void RenderContributionPeriod(RenderTreeBuilder builder)
    {
        var period = Benefit?.Period;
        // A null period shows the literal "None" rather than an empty value.
        builder.AddContent(0, period.HasValue ? Benefit?.Period.Description() : "None");
    }

    private void RenderCompanyPeriodAmount(RenderTreeBuilder builder)
    {
        // The "C" format follows the current culture. A null amount yields null, so nothing is
        // rendered after the label.
        builder.AddContent(0, Benefit?.CompanyPeriodAmount?.ToString("C"));
    }

    private void RenderEmployeePeriodAmount(RenderTreeBuilder builder)
    {
        builder.AddContent(0, Benefit?.EmployeePeriodAmount?.ToString("C"));
    }

    private void RenderCompanyContribution(RenderTreeBuilder builder)
    {
        // A fixed amount takes precedence over the percent. Only when it is null is the percent
        // shown, with a "%" appended, so 5 renders as "5%".
        if (Benefit?.CompanyContributionAmount is not null)
        {
            builder.AddContent(0, Benefit?.CompanyContributionAmount?.ToString("C"));
            return;
        }
        builder.OpenElement(1, "span");
        builder.AddContent(2, (object?)Benefit?.CompanyContributionPercent);
        builder.AddContent(3, "%");
        builder.CloseElement();
    }

    /// <summary>
    /// Follows the same rule as the company side: the fixed amount is shown if present, otherwise
    /// the percent with a "%" suffix.
    /// </summary>
    private void RenderEmployeeContribution(RenderTreeBuilder builder)
    {
        if (Benefit?.EmployeeContributionAmount is not null)
        {
            builder.AddContent(0, Benefit?.EmployeeContributionAmount?.ToString("C"));
            return;
        }
        builder.OpenElement(1, "span");
        builder.AddContent(2, (object?)Benefit?.EmployeeContributionPercent);
        builder.AddContent(3, "%");
        builder.CloseElement();
    }
}
