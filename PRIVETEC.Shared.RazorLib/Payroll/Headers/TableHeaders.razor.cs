/*
 * Renders the header cells of the payroll earnings table as a flat run of MudTh cells, chosen by
 * two parameters and two cascading flags. The leading cells depend on SimpleHeaders, and the
 * Reimbursements cell drops out in the advanced employee layout. Hours and amount headers for the
 * payroll's allowed earning codes are inserted after the fixed hours group and after the fixed
 * amount group. Every cell goes through AddHeader, which applies one shared CSS class and takes a
 * style per call.
 */
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Headers;

public class TableHeaders : ComponentBase
{
    [CascadingParameter(Name = "DarkMode")]
    public bool DarkMode { get; set; }

    [CascadingParameter(Name = "EmployeeAdvancedLayout")]
    public bool EmployeeAdvancedLayout { get; set; }

    [CascadingParameter, EditorRequired]
    private PayrollDto Payroll { get; set; } = default!;

    [Parameter, EditorRequired]
    public bool HideHeaders { get; set; }

    [Parameter, EditorRequired]
    public bool SimpleHeaders { get; set; }

    /// <summary>
    /// HideHeaders overrides every other setting: when it is true, no cells are emitted at all.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (HideHeaders)
        {
            return;
        }

        // Simple mode gives three leading cells, the first of them sticky, with a style that
        // follows DarkMode. Otherwise a single Options cell takes their place. Each cell keeps its
        // own fixed sequence number in both branches, so the diff can tell them apart when the
        // mode changes.
        if (SimpleHeaders)
        {
            AddHeader(builder, 0, PayrollCssBuilder.StickyCellStyle(DarkMode), "Employee");
            AddHeader(builder, 1, PayrollCssBuilder.HeaderStyle, "Payment Method");
            AddHeader(builder, 2, PayrollCssBuilder.HeaderStyle, "Supplemental Tax");
        }
        else
        {
            AddHeader(builder, 3, PayrollCssBuilder.HeaderStyle, "Options");
        }

        AddHeader(builder, 4, PayrollCssBuilder.HeaderStyle, "Workplace");
        AddHeader(builder, 5, PayrollCssBuilder.HeaderStyle, "Wage / Salary");
        AddHeader(builder, 6, PayrollCssBuilder.HeaderStyle, "Gross Earnings");

        // For example, with SimpleHeaders false and the advanced layout on, the row starts
        // Options, Workplace, Wage / Salary, Gross Earnings, Regular Hours.
        if (!EmployeeAdvancedLayout)
        {
            AddHeader(builder, 7, PayrollCssBuilder.HeaderStyle, "Reimbursements");
        }

        AddHeader(builder, 8, PayrollCssBuilder.HeaderStyle, "Regular Hours");
        AddHeader(builder, 9, PayrollCssBuilder.HeaderStyle, "Overtime Hours");
        AddHeader(builder, 10, PayrollCssBuilder.HeaderStyle, "Double OT Hours");
        AddHeader(builder, 11, PayrollCssBuilder.HeaderStyle, "Holiday Hours");
        AddHeader(builder, 12, PayrollCssBuilder.HeaderStyle, "PTO Hours");
        AddHeader(builder, 13, PayrollCssBuilder.HeaderStyle, "Sick Hours");

        // Adds one header for each allowed hourly earning code, labeled with its name plus "
        // Hours". All of them reuse sequence 14, as loops in a render tree normally do, and an
        // empty list adds no headers.
        foreach (EarningCodeDto earningCode in Payroll.EarningCodes.AllowedHourlyEarningCodes())
        {
            AddHeader(builder, 14, PayrollCssBuilder.HeaderStyle, earningCode.Name + " Hours");
        }

        AddHeader(builder, 15, PayrollCssBuilder.HeaderStyle, "Regular ($)");
        AddHeader(builder, 16, PayrollCssBuilder.HeaderStyle, "Bonus ($)");
        AddHeader(builder, 17, PayrollCssBuilder.HeaderStyle, "Commission ($)");
        AddHeader(builder, 18, PayrollCssBuilder.HeaderStyle, "Cash Tips ($)");
        AddHeader(builder, 19, PayrollCssBuilder.HeaderStyle, "Paycheck Tips ($)");
        AddHeader(builder, 20, PayrollCssBuilder.HeaderStyle, "Severance ($)");
        AddHeader(builder, 21, PayrollCssBuilder.HeaderStyle, "Group Term Life ($)");
        AddHeader(builder, 22, PayrollCssBuilder.HeaderStyle, "Other Imputed ($)");

        // Follows the same pattern for non-hourly codes, labeled with " ($)" and sharing sequence
        // 23.
        foreach (EarningCodeDto earningCode in Payroll.EarningCodes.AllowedNonHourlyEarningCodes())
        {
            AddHeader(builder, 23, PayrollCssBuilder.HeaderStyle, earningCode.Name + " ($)");
        }

        AddHeader(builder, 24, PayrollCssBuilder.HeaderStyle, "Shareholder Benefits ($)");
        AddHeader(builder, 25, PayrollCssBuilder.HeaderStyle, "Shareholder HSA ($)");
    }

    /// <summary>
    /// Wraps each cell in a region so that its inner sequence numbers 0 to 3 are scoped to that
    /// region and do not collide with the caller's numbering. The sequence passed in numbers the
    /// region itself.
    /// </summary>
    private static void AddHeader(RenderTreeBuilder builder, int sequence, string style, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTh>(0);
        builder.AddComponentParameter(1, "Class", PayrollCssBuilder.HeaderCss);
        builder.AddComponentParameter(2, "Style", style);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
