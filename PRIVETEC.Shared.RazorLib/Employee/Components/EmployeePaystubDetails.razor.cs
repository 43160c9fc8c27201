/*
 * Renders one employee paystub as a read-only MudBlazor page, writing the render tree by hand
 * instead of through Razor markup. BuildRenderTree lays out a company block, a summary grid and
 * six line-item tables, and each part goes through small static helpers that wrap MudText,
 * MudGrid, MudItem, MudTable and MudTd. Every helper opens its own region, so the sequence numbers
 * inside it start again at 0 and stay fixed however the helpers are nested. The only state is the
 * Paystub parameter, which is read afresh on each render.
 */
using PRIVETEC.Shared.DTOs.Check.Paystub;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Employee.Components;
/// <summary>
/// Blazor component with no Razor markup; it builds its whole output in BuildRenderTree from the
/// Paystub parameter alone.
/// </summary>
public class EmployeePaystubDetails : ComponentBase
{
    /// <summary>
    /// Used with DateTime.ToString and no culture, so month names follow the current culture:
    /// abbreviated month, two-digit day, four-digit year.
    /// </summary>
    private const string DateFormat = "MMM dd, yyyy";

    /// <summary>
    /// Summary, Payday, PeriodStart and PeriodEnd are read without null checks, while Company and
    /// its Address use null-conditional access, so a missing company only leaves those fields
    /// blank.
    /// </summary>
    [Parameter, EditorRequired] public CheckEmployeePaystub Paystub { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Outer wrapper, closed as the very last step, so every section below is its child.
        builder.OpenElement(0, "div");

        // Sequence numbers 1 to 16 at this level are distinct constants; the helpers scope
        // everything beneath them in regions, which keeps renderer diffing stable between renders.
        RenderSectionHeader(builder, 1, "Company");
        // Each company field has sm 6, so on small screens and up the four fields fill two rows of
        // two.
        RenderGrid(builder, 2, grid =>
        {
            RenderValueField(grid, 0, 6, "Legal Name", Paystub.Company?.LegalName);
            RenderValueField(grid, 1, 6, "DBA Name", Paystub.Company?.TradeName);
            RenderField(grid, 2, 6, "Address", text =>
            {
                // Each address line sits in its own div so the lines stack, and a null
                // AddressLine2 still yields an empty div.
                text.OpenElement(0, "div");
                text.AddContent(1, Paystub.Company?.Address?.AddressLine1);
                text.CloseElement();
                text.OpenElement(2, "div");
                text.AddContent(3, Paystub.Company?.Address?.AddressLine2);
                text.CloseElement();
            });
            RenderValueField(grid, 3, 6, "Phone", Paystub.Company?.Phone);
        });

        // Flex row: the spacer pushes the total hours to the right edge, opposite the Summary
        // title.
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "d-flex align-center gap-5");
        RenderTitle(builder, 5, "Summary");
        builder.OpenComponent<MudSpacer>(6);
        builder.CloseComponent();
        RenderText(builder, 7, Typo.body1, null, text =>
        {
            // Raw markup is inserted as-is, which is how the label gets its bold tag; the hours
            // value beside it goes through AddContent as text.
            text.AddMarkupContent(0, "<b>Total Hours: </b> ");
            text.AddContent(1, Paystub.TotalHours);
        });
        builder.CloseElement();
        // Divider added by hand after the flex row, matching the title and divider pair that
        // RenderSectionHeader gives the other sections.
        RenderDivider(builder, 8);
        RenderGrid(builder, 9, grid =>
        {
            // Payday (4) plus Pay Period (8) fill the 12 grid columns of one row; the eight amount
            // fields after it take 4 columns each, so three per row.
            RenderValueField(grid, 0, 4, "Payday", Paystub.Payday.ToString(DateFormat));
            RenderField(grid, 1, 8, "Pay Period", text =>
            {
                text.AddContent(0, Paystub.PeriodStart.ToString(DateFormat));
                text.AddContent(1, " → ");
                text.AddContent(2, Paystub.PeriodEnd.ToString(DateFormat));
            });
            RenderAmountField(grid, 2, "Net Pay", Paystub.Summary.NetPay, Paystub.Summary.NetPayYTD);
            RenderAmountField(grid, 3, "Gross Pay", Paystub.Summary.Earnings, Paystub.Summary.EarningsYTD);
            RenderAmountField(grid, 4, "Reimbursements", Paystub.Summary.Reimbursements, Paystub.Summary.ReimbursementsYTD);
            RenderAmountField(grid, 5, "Employee Benefits", Paystub.Summary.EmployeeBenefit, Paystub.Summary.EmployeeBenefitYTD);
            RenderAmountField(grid, 6, "Company Benefits", Paystub.Summary.CompanyBenefit, Paystub.Summary.CompanyBenefitYTD);
            RenderAmountField(grid, 7, "Post-tax Deductions", Paystub.Summary.Deduction, Paystub.Summary.DeductionYTD);
            RenderAmountField(grid, 8, "Employee Taxes", Paystub.Summary.EmployeeTaxes, Paystub.Summary.EmployeeTaxesYTD);
            RenderAmountField(grid, 9, "Company Taxes", Paystub.Summary.CompanyTaxes, Paystub.Summary.CompanyTaxesYTD);
        });

        // The row template is a RenderFragment<TItem>, an item-to-fragment function: MudTable
        // calls it once per earning, and each call builds that row's cells.
        RenderTable(builder, 10, "Earnings", Paystub.Earnings, "mb-12",
            new[] { "Earning", "Rate", "Hours", "Current", "YTD" },
            earning => row =>
            {
                RenderCell(row, 0, cell =>
                {
                    cell.AddContent(0, earning.Type);
                    // The description is appended only when it has visible characters, so blank
                    // descriptions add no stray dash.
                    if (!string.IsNullOrWhiteSpace(earning.Description))
                    {
                        cell.OpenElement(1, "span");
                        cell.AddContent(2, "- ");
                        cell.AddContent(3, earning.Description);
                        cell.CloseElement();
                    }
                });
                RenderValueCell(row, 1, FormatMoney(earning.Rate));
                // Hours are shown as the raw value, unlike the money columns, which go through
                // FormatMoney.
                RenderValueCell(row, 2, earning.Hours);
                RenderValueCell(row, 3, FormatMoney(earning.Amount));
                RenderValueCell(row, 4, FormatMoney(earning.AmountYTD));
            });

        RenderTable(builder, 11, "Employee Taxes Withheld", Paystub.EmployeeTaxes, "mb-12",
            new[] { "Tax", "Current", "YTD" },
            tax => row => RenderAmountRow(row, tax.Description, tax.Amount, tax.AmountYTD));

        RenderTable(builder, 12, "Employer Taxes Withheld", Paystub.CompanyTaxes, "pb-12",
            new[] { "Tax", "Current", "YTD" },
            tax => row => RenderAmountRow(row, tax.Description, tax.Amount, tax.AmountYTD));

        RenderTable(builder, 13, "Reimbursements", Paystub.Reimbursements, "mb-12",
            new[] { "Reimbursement", "Current", "YTD" },
            reimbursement => row => RenderAmountRow(row, reimbursement.Description, reimbursement.Amount, reimbursement.AmountYTD));

        RenderTable(builder, 14, "Employee Benefit Contributions", Paystub.EmployeeBenefits, "mb-12",
            new[] { "Benefit", "Current", "YTD" },
            benefit => row => RenderAmountRow(row, benefit.Type, benefit.Amount, benefit.AmountYTD));

        RenderTable(builder, 15, "Employer Benefit Contributions", Paystub.CompanyBenefits, "mb-12",
            new[] { "Benefit", "Current", "YTD" },
            benefit => row => RenderAmountRow(row, benefit.Type, benefit.Amount, benefit.AmountYTD));

        RenderTable(builder, 16, "Post-tax Deductions", Paystub.Deductions, "mb-12",
            new[] { "Deduction", "Current", "YTD" },
            deduction => row => RenderAmountRow(row, deduction.Type, deduction.Amount, deduction.AmountYTD));

        builder.CloseElement();
    }

    /// <summary>
    /// Formats with the current culture's currency pattern, such as 1234.5 giving $1,234.50 under
    /// en-US; a null amount stays null and shows as blank.
    /// </summary>
    private static string? FormatMoney(decimal? amount) => amount?.ToString("C");

    /// <summary>
    /// Puts the content inside a MudText of the given typography; the Class parameter is set only
    /// when a class is given, so otherwise MudText keeps its default.
    /// </summary>
    private static void RenderText(RenderTreeBuilder builder, int sequence, Typo typo, string? cssClass, RenderFragment content)
    {
        // Opening a region at the caller's sequence lets the fixed numbers 0 to 3 below be reused
        // by every RenderText call without clashing.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        if (cssClass is not null)
        {
            builder.AddComponentParameter(1, "Class", cssClass);
        }
        builder.AddComponentParameter(2, "Typo", typo);
        builder.AddComponentParameter(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void RenderTitle(RenderTreeBuilder builder, int sequence, string title)
    {
        RenderText(builder, sequence, Typo.subtitle1, "fw-bold", text => text.AddContent(0, title));
    }

    private static void RenderDivider(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudDivider>(0);
        builder.AddComponentParameter(1, "Class", "mt-1 mb-2");
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Bold subtitle with a divider below it, used for the company section and for every table
    /// title.
    /// </summary>
    private static void RenderSectionHeader(RenderTreeBuilder builder, int sequence, string title)
    {
        builder.OpenRegion(sequence);
        RenderTitle(builder, 0, title);
        RenderDivider(builder, 1);
        builder.CloseRegion();
    }

    /// <summary>
    /// Every grid gets the mb-12 bottom margin, which sets the spacing between the stacked
    /// sections.
    /// </summary>
    private static void RenderGrid(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudGrid>(0);
        builder.AddComponentParameter(1, "Class", "mb-12");
        builder.AddComponentParameter(2, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Grid cell of sm columns out of 12, always full width (xs 12) on extra-small screens, with a
    /// bold label above the details.
    /// </summary>
    private static void RenderItem(RenderTreeBuilder builder, int sequence, int sm, string label, RenderFragment details)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "sm", sm);
        builder.AddComponentParameter(2, "xs", 12);
        // The cast gives the lambda a delegate type; AddComponentParameter takes an object, so an
        // uncast lambda would not compile.
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(item =>
        {
            RenderText(item, 0, Typo.body1, "fw-bold", text => text.AddContent(0, label));
            // The nested region lets the caller's details fragment number its own frames from 0,
            // clear of the label at sequence 0.
            item.OpenRegion(1);
            details(item);
            item.CloseRegion();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void RenderField(RenderTreeBuilder builder, int sequence, int sm, string label, RenderFragment value)
    {
        RenderItem(builder, sequence, sm, label, item => RenderText(item, 0, Typo.body1, null, value));
    }

    private static void RenderValueField(RenderTreeBuilder builder, int sequence, int sm, string label, object? value)
    {
        RenderField(builder, sequence, sm, label, text => text.AddContent(0, value));
    }

    /// <summary>
    /// Fixed at sm 4, so three amount fields share a row; the current amount is shown in body1 and
    /// the year-to-date figure below it in the smaller body2 with a "(YTD)" suffix.
    /// </summary>
    private static void RenderAmountField(RenderTreeBuilder builder, int sequence, string label, decimal? amount, decimal? amountYtd)
    {
        RenderItem(builder, sequence, 4, label, item =>
        {
            RenderText(item, 0, Typo.body1, null, text => text.AddContent(0, FormatMoney(amount)));
            RenderText(item, 1, Typo.body2, null, text =>
            {
                text.AddContent(0, FormatMoney(amountYtd));
                text.AddContent(1, " (YTD)");
            });
        });
    }

    private static void RenderTable<TItem>(RenderTreeBuilder builder, int sequence, string title, IEnumerable<TItem>? items, string cssClass, string[] headers, RenderFragment<TItem> rowTemplate)
    {
        builder.OpenRegion(sequence);
        RenderSectionHeader(builder, 0, title);
        builder.OpenComponent<MudTable<TItem>>(1);
        // A null collection becomes an empty list, so the table still renders its header with no
        // rows.
        builder.AddComponentParameter(2, "Items", items ?? new List<TItem>());
        builder.AddComponentParameter(3, "Class", cssClass);
        builder.AddComponentParameter(4, "Elevation", 0);
        builder.AddComponentParameter(5, "Dense", true);
        builder.AddComponentParameter(6, "Hover", true);
        builder.AddComponentParameter(7, "Style", "background-color: transparent;");
        builder.AddComponentParameter(8, "HeaderContent", (RenderFragment)(header =>
        {
            // Every header cell uses sequence 0, which is the usual pattern in a loop, since the
            // diff matches the repeated frames by position; each lambda captures its own loop
            // variable.
            foreach (var text in headers)
            {
                header.OpenComponent<MudTh>(0);
                header.AddComponentParameter(1, "ChildContent", (RenderFragment)(th => th.AddContent(0, text)));
                header.CloseComponent();
            }
        }));
        // MudTable invokes this template once per item in Items, inside each row it renders.
        builder.AddComponentParameter(9, "RowTemplate", rowTemplate);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void RenderCell(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Wraps any value in a table cell; null renders as an empty cell.
    /// </summary>
    private static void RenderValueCell(RenderTreeBuilder builder, int sequence, object? value)
    {
        RenderCell(builder, sequence, cell => cell.AddContent(0, value));
    }

    /// <summary>
    /// Takes no sequence and writes cells at 0, 1 and 2 straight into the builder, so it must be
    /// the whole content of a row template, as each RenderTable call here uses it.
    /// </summary>
    private static void RenderAmountRow(RenderTreeBuilder builder, object? name, decimal? amount, decimal? amountYtd)
    {
        RenderValueCell(builder, 0, name);
        RenderValueCell(builder, 1, FormatMoney(amount));
        RenderValueCell(builder, 2, FormatMoney(amountYtd));
    }
}
