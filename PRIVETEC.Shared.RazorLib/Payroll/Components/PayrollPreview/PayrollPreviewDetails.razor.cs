/*
 * Renders a read-only details card for one payroll record, built directly with RenderTreeBuilder
 * calls instead of markup. BuildRenderTree opens a paper container and hands its child content to
 * RenderContent. RenderContent draws the heading, the payroll id and a simple table, and
 * RenderTable fills that table's body. That body is one data row for the pay period, payday,
 * deadline, approval, status, type and managed flag. Nullable dates pass through FormatDate, so a
 * missing date leaves its cell blank.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Utilities.Chips;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.Shared.RazorLib.Payroll.Components.PayrollPreview;

public class PayrollPreviewDetails : ComponentBase
{
    /// <summary>
    /// Yields abbreviated month, two-digit day and four-digit year; DayFormat puts the full weekday
    /// name in front, and both follow the current culture.
    /// </summary>
    private const string PeriodFormat = "MMM dd, yyyy";
    private const string DayFormat = "dddd, MMM dd, yyyy";

    /// <summary>
    /// EditorRequired only produces a build-time warning; Payroll is read without any null check in
    /// every render method, so rendering with it unset throws.
    /// </summary>
    [Parameter, EditorRequired]
    public CheckPayroll Payroll { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are literals so the diff can match nodes across renders; keep them
        // fixed and in order rather than computed.
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-5");
        builder.AddComponentParameter(2, "Elevation", 5);
        // Casting the method group to RenderFragment defers RenderContent until MudPaper renders
        // its child content.
        builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderContent);
        builder.CloseComponent();
    }

    private void RenderContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "d-flex align-center gap4");
        builder.OpenComponent<MudText>(6);
        builder.AddComponentParameter(7, "Typo", Typo.h6);
        // The lambda receives MudText's own builder, so the heading text becomes the child of that
        // component.
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(text => text.AddContent(9, "Details")));
        builder.CloseComponent();
        builder.AddMarkupContent(10, "\n        ");
        builder.OpenComponent<MudSpacer>(11);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(12, "\n    ");
        builder.OpenComponent<MudDivider>(13);
        builder.AddComponentParameter(14, "Class", "mt-1 mb-3");
        builder.CloseComponent();
        builder.AddMarkupContent(15, "\n\n    ");

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "mb-6");
        builder.OpenComponent<MudText>(18);
        builder.AddComponentParameter(19, "Class", "fw-bold");
        builder.AddComponentParameter(20, "Typo", Typo.subtitle2);
        builder.AddAttribute(21, "ChildContent", (RenderFragment)(text => text.AddContent(22, "Payroll Id")));
        builder.CloseComponent();
        builder.AddMarkupContent(23, "\n        ");
        builder.OpenComponent<MudText>(24);
        builder.AddComponentParameter(25, "Typo", Typo.body2);
        // Id is passed as object content, so it is shown in its default string form.
        builder.AddAttribute(26, "ChildContent", (RenderFragment)(text => text.AddContent(27, Payroll.Id)));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(28, "\n\n    ");

        builder.OpenComponent<MudSimpleTable>(29);
        builder.AddComponentParameter(30, "Class", "");
        builder.AddComponentParameter(31, "Elevation", 0);
        builder.AddComponentParameter(32, "Dense", false);
        builder.AddComponentParameter(33, "Hover", false);
        // RenderTable is the table's child content, and its sequence numbers continue from this
        // method's.
        builder.AddAttribute(34, "ChildContent", (RenderFragment)RenderTable);
        builder.CloseComponent();
    }

    private void RenderTable(RenderTreeBuilder builder)
    {
        // The header is one static markup block; its seven columns must stay aligned with the
        // seven cells written below.
        builder.AddMarkupContent(35, "<thead><tr><th class=\"pl-0\">Pay Period</th>\n            <th class=\"pl-0\">Payday</th>\n            <th class=\"pl-0\">Approval Deadline</th>\n            <th class=\"pl-0\">Approved On</th>\n            <th class=\"pl-0\">Status</th>\n            <th class=\"pl-0\">Type</th>\n            <th class=\"pl-0\">Managed</th></tr></thead>\n        ");
        builder.OpenElement(36, "tbody");
        builder.OpenElement(37, "tr");

        builder.OpenElement(38, "td");
        builder.AddAttribute(39, "class", "pl-0");
        // Start and end are joined by an arrow; if either date is null its side is empty, and the
        // arrow still appears.
        builder.AddContent(40, FormatDate(Payroll.PeriodStart, PeriodFormat));
        builder.AddContent(41, " → ");
        builder.AddContent(42, FormatDate(Payroll.PeriodEnd, PeriodFormat));
        builder.CloseElement();
        builder.AddMarkupContent(43, "\n            ");

        builder.OpenElement(44, "td");
        builder.AddAttribute(45, "class", "pl-0");
        builder.AddContent(46, FormatDate(Payroll.Payday, DayFormat));
        builder.CloseElement();
        builder.AddMarkupContent(47, "\n            ");

        builder.OpenElement(48, "td");
        builder.AddAttribute(49, "class", "pl-0");
        builder.AddContent(50, FormatDate(Payroll.ApprovalDeadline, DayFormat));
        builder.CloseElement();
        builder.AddMarkupContent(51, "\n            ");

        builder.OpenElement(52, "td");
        builder.AddAttribute(53, "class", "pl-0");
        builder.AddContent(54, FormatDate(Payroll.ApprovedAt, DayFormat));
        builder.CloseElement();
        builder.AddMarkupContent(55, "\n            ");

        builder.OpenElement(56, "td");
        builder.AddAttribute(57, "class", "pl-0");
        builder.OpenComponent<MudChip<string>>(58);
        builder.AddComponentParameter(59, "Class", "ma-0");
        // PayrollChips maps the status to a chip color, while the label text comes from
        // Description on the same status.
        builder.AddComponentParameter(60, "Color", PayrollChips.PayrollStatus(Payroll.Status));
        builder.AddComponentParameter(61, "Size", Size.Small);
        builder.AddComponentParameter(62, "Label", true);
        builder.AddAttribute(63, "ChildContent", (RenderFragment)(chip => chip.AddContent(64, Payroll.Status.Description())));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(65, "\n            ");

        builder.OpenElement(66, "td");
        builder.AddAttribute(67, "class", "pl-0");
        builder.AddContent(68, Payroll.Type.Description());
        builder.CloseElement();
        builder.AddMarkupContent(69, "\n            ");

        builder.OpenElement(70, "td");
        builder.AddAttribute(71, "class", "pl-0");
        // Managed is written with its default string conversion.
        builder.AddContent(72, Payroll.Managed);
        builder.CloseElement();

        builder.CloseElement();
        builder.AddMarkupContent(73, "\n        ");
        // After the data row, a second row with one empty cell is appended before the body closes.
        builder.AddMarkupContent(74, "<tr><td class=\"pl-0\"></td></tr>");
        builder.CloseElement();
    }

    private static string FormatDate(DateTime? value, string format)
    {
        // A null result makes AddContent output nothing, which is how a missing date becomes an
        // empty cell.
        return value.HasValue ? value.Value.ToString(format) : null;
    }
}
