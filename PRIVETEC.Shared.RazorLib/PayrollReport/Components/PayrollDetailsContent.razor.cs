/*
 * Renders a MudBlazor data grid of payroll payments grouped by employee, built in C# render-tree
 * code. Payroll data come from Fluxor state. Each payroll's items are paired with that payroll's
 * payday, grouped by employee id and filtered by a name prefix typed into the toolbar search
 * field. The first column summarizes each employee's reimbursements and total net pay. The second
 * column stacks one three-part row per payment, ordered by payday, under a header whose widths
 * match those parts, and a pager is added only when there are more than ten employee groups.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Controls;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using MudBlazor.Utilities;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Components;

/// <summary>
/// Derives from FluxorComponent so the component re-renders when the injected state values change.
/// </summary>
public class PayrollDetailsContent : FluxorComponent
{
    /// <summary>
    /// Built once in the constructor and shared by both columns, so employee and payment cells
    /// align to the top of tall rows.
    /// </summary>
    private string _cellStyle;
    /// <summary>
    /// Starts empty so Filter lets every group through until the toolbar search field reports a
    /// value.
    /// </summary>
    private string? _searchString;

    public PayrollDetailsContent()
    {
        _cellStyle = new StyleBuilder().AddStyle("vertical-align", "text-top").Build();
        _searchString = "";
    }

    [Inject]
    private IState<EarningCodeState> EarningCodeState { get; set; } = null!;

    [Inject]
    private IState<PayrollReportState> PayrollReportState { get; set; } = null!;

    /// <summary>
    /// Read from the store on each access, so the grid always reflects the current payroll state.
    /// </summary>
    private List<CheckPayroll> Payrolls => PayrollReportState.Value.Payrolls;

    private List<PRIVETEC.Shared.Payroll.Earning.EarningCodeDto> EarningCodes => EarningCodeState.Value.EarningCodes;

    /// <summary>
    /// Recomputed on every access: each payroll item is wrapped with its payroll's Payday, then
    /// grouped by EmployeeId. For example, two payrolls that each pay employees A and B yield two
    /// groups holding two items each. A null Payrolls list yields an empty list.
    /// </summary>
    private List<IGrouping<string, PayrollItem>> EmployeePayments =>
        Payrolls?.SelectMany(payroll =>
            payroll.Items.Select(item => new PayrollItem(payroll.Payday, item))).GroupBy(x => x.Payment.EmployeeId).ToList() ?? new List<IGrouping<string, PayrollItem>>();

    /// <summary>
    /// Every payment part gets a right border, and a bottom border only when bottomBorder is true,
    /// which separates stacked payments inside one cell.
    /// </summary>
    private string ItemBorder(bool bottomBorder) =>
        new StyleBuilder().AddStyle("border-right","1px solid var(--mud-palette-table-lines)")
                          .AddStyle("border-bottom", "1px solid var(--mud-palette-table-lines)", bottomBorder).Build();

    /// <summary>
    /// Used as the grid's QuickFilter, so it runs once per employee group.
    /// </summary>
    private bool Filter(IGrouping<string,PayrollItem> group)
    {
        // Matches a case-insensitive prefix of the name on the group's first item. For example,
        // "jo" matches "John Smith" but not "Mary Jones". A blank or whitespace search keeps every
        // group.
        if (!string.IsNullOrWhiteSpace(_searchString))
            return group.FirstOrDefault()?.Payment.EmployeeDetails.Name.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase) ?? false;


        return true;
    }

    /// <summary>
    /// Sequence numbers are fixed literals so Blazor's diffing can match frames between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDataGrid<IGrouping<string, PayrollItem>>>(0);
        builder.AddComponentParameter(1, "QuickFilter", new Func<IGrouping<string, PayrollItem>, bool>(Filter));
        builder.AddComponentParameter(2, "Items", (IEnumerable<IGrouping<string, PayrollItem>>)EmployeePayments);
        builder.AddComponentParameter(3, "Elevation", 0);
        builder.AddComponentParameter(4, "Bordered", true);
        builder.AddComponentParameter(5, "Hover", true);
        builder.AddComponentParameter(6, "Dense", false);
        // The toolbar, columns and pager are passed as method-backed fragments, so they are
        // evaluated when the grid renders those slots.
        builder.AddAttribute(7, "ToolBarContent", new RenderFragment(BuildToolBar));
        builder.AddAttribute(8, "Columns", new RenderFragment(BuildColumns));
        builder.AddAttribute(9, "PagerContent", new RenderFragment(BuildPager));
        builder.CloseComponent();
    }

    private void BuildToolBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudSpacer>(0);
        builder.CloseComponent();
        builder.OpenComponent<TableSearchField>(1);
        builder.AddComponentParameter(2, "Placeholder", "Search by Employee Name");
        builder.AddComponentParameter(3, "SearchString", _searchString);
        // The callback is bound to this component, so assigning the new text also re-renders it,
        // and the grid then reapplies Filter.
        builder.AddComponentParameter(4, "SearchStringChanged",
            EventCallback.Factory.Create<string>(this, value => _searchString = value));
        builder.CloseComponent();
    }

    private void BuildColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TemplateColumn<IGrouping<string, PayrollItem>>>(0);
        builder.AddComponentParameter(1, "Title", "Employee");
        builder.AddComponentParameter(2, "CellStyle", _cellStyle);
        builder.AddComponentParameter(3, "InitialDirection", SortDirection.Ascending);
        // The sort key is the group key, which is the employee id rather than the displayed name.
        builder.AddComponentParameter(4, "SortBy", new Func<IGrouping<string, PayrollItem>, object>(x => x.Key));
        builder.AddComponentParameter(5, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(6, "ShowFilterIcon", (bool?)false);
        builder.AddComponentParameter(7, "Filterable", (bool?)false);
        builder.AddComponentParameter(8, "Sortable", (bool?)false);
        builder.AddAttribute(9, "CellTemplate", (RenderFragment<CellContext<IGrouping<string, PayrollItem>>>)(context =>
            cell => BuildEmployeeCell(cell, context.Item)));
        builder.CloseComponent();

        // This column has no Title, because its header comes from HeaderTemplate.
        builder.OpenComponent<TemplateColumn<IGrouping<string, PayrollItem>>>(10);
        builder.AddComponentParameter(11, "CellStyle", _cellStyle);
        builder.AddComponentParameter(12, "ShowColumnOptions", (bool?)false);
        builder.AddComponentParameter(13, "ShowFilterIcon", (bool?)false);
        builder.AddComponentParameter(14, "Filterable", (bool?)false);
        builder.AddComponentParameter(15, "Sortable", (bool?)false);
        builder.AddAttribute(16, "HeaderTemplate", (RenderFragment<HeaderContext<IGrouping<string, PayrollItem>>>)(_ =>
            BuildPaymentsHeader));
        builder.AddAttribute(17, "CellTemplate", (RenderFragment<CellContext<IGrouping<string, PayrollItem>>>)(context =>
            cell => BuildPaymentsCell(cell, context.Item)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Employee details come from the group's first payment. Reimbursements from all payments are
    /// concatenated. Net pay is summed with nulls counted as zero, so 1000, null and 250 give 1250.
    /// </summary>
    private static void BuildEmployeeCell(RenderTreeBuilder builder, IGrouping<string, PayrollItem> group)
    {
        builder.OpenComponent<PayrollContentEmployeeCell>(0);
        builder.AddComponentParameter(1, "Id", group.Key);
        builder.AddComponentParameter(2, "Employee", group.FirstOrDefault()?.Payment.EmployeeDetails);
        builder.AddComponentParameter(3, "Reimbursements", group.SelectMany(x => x.Payment.Reimbursements).ToList());
        builder.AddComponentParameter(4, "NetPay", group.Sum(x => x.Payment.NetPay.GetValueOrDefault()));
        builder.CloseComponent();
    }

    /// <summary>
    /// Lays out three xs=4 groups whose inner widths each add up to 12 (4+4+4, 6+6, 6+3+3). These
    /// mirror the three xs=4 parts that BuildPaymentsCell emits per payment.
    /// </summary>
    private static void BuildPaymentsHeader(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            AddHeaderGroup(grid, 0, header =>
            {
                AddHeaderText(header, 0, 4, "Earnings", null);
                AddHeaderText(header, 1, 4, "Hours", Align.Right);
                AddHeaderText(header, 2, 4, "Amount", Align.Right);
            });
            AddHeaderGroup(grid, 1, header =>
            {
                AddHeaderText(header, 0, 6, "ER Taxes", null);
                AddHeaderText(header, 1, 6, "EE Taxes", null);
            });
            AddHeaderGroup(grid, 2, header =>
            {
                AddHeaderText(header, 0, 6, "Deductions", null);
                AddHeaderText(header, 1, 3, "ER", Align.Right);
                AddHeaderText(header, 2, 3, "EE", Align.Right);
            });
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The region gives each call its own sequence space, so the inner 0, 1 and 2 numbers do not
    /// collide across the repeated calls.
    /// </summary>
    private static void AddHeaderGroup(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 4);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudGrid>(0);
            item.AddAttribute(1, "ChildContent", content);
            item.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Align is set only when given, so titles passed null keep MudText's default alignment.
    /// </summary>
    private static void AddHeaderText(RenderTreeBuilder builder, int sequence, int xs, string title, Align? align)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", xs);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(0);
            if (align.HasValue)
                item.AddComponentParameter(1, "Align", align.Value);
            item.AddComponentParameter(2, "Typo", Typo.subtitle2);
            item.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, title)));
            item.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void BuildPaymentsCell(RenderTreeBuilder builder, IGrouping<string, PayrollItem> group)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            // Payments are ordered by payday, and the Select index gives each one its position.
            // Nullable DateTime ordering puts null paydays first.
            foreach (var (index, item) in group.OrderBy(x => x.Payday).Select((payment, position) => (position, payment)))
            {
                // With three payments the indices are 0, 1 and 2, so only index 2 is last and
                // drops its bottom border.
                var isLast = index == group.Count() - 1;

                // Each iteration reuses the same sequence numbers, which is the expected pattern
                // for frames emitted in a loop.
                grid.OpenComponent<MudItem>(0);
                grid.AddComponentParameter(1, "xs", 4);
                grid.AddComponentParameter(2, "Style", ItemBorder(!isLast));
                grid.AddAttribute(3, "ChildContent", (RenderFragment)(cell => BuildEarningsItem(cell, item)));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(4);
                grid.AddComponentParameter(5, "xs", 4);
                grid.AddComponentParameter(6, "Style", ItemBorder(!isLast));
                grid.AddAttribute(7, "ChildContent", (RenderFragment)(cell =>
                {
                    cell.OpenComponent<PayrollContentTaxesCell>(0);
                    cell.AddComponentParameter(1, "Taxes", item.Payment.Taxes);
                    cell.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(8);
                grid.AddComponentParameter(9, "xs", 4);
                grid.AddComponentParameter(10, "Style", ItemBorder(!isLast));
                grid.AddAttribute(11, "ChildContent", (RenderFragment)(cell =>
                {
                    cell.OpenComponent<PayrollContentDeductionsCell>(0);
                    cell.AddComponentParameter(1, "Benefits", item.Payment.Benefits);
                    cell.AddComponentParameter(2, "Deductions", item.Payment.Deductions);
                    cell.CloseComponent();
                }));
                grid.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The earnings breakdown is followed by a column of payday, method and check-number rows for
    /// this single payment.
    /// </summary>
    private static void BuildEarningsItem(RenderTreeBuilder builder, PayrollItem item)
    {
        builder.OpenComponent<PayrollContentEarningsCell>(0);
        builder.AddComponentParameter(1, "Earnings", item.Payment.Earnings);
        builder.AddComponentParameter(2, "Reimbursements", item.Payment.Reimbursements);
        builder.CloseComponent();

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "d-flex flex-column w-100 gap-1 pt-4");
        // Uses an abbreviated-month, two-digit-day, four-digit-year pattern. A null Payday passes
        // null as the row value.
        AddDetailRow(builder, 5, "Payday:", item.Payday?.ToString("MMM dd, yyyy"));
        AddDetailRow(builder, 6, "Method:", item.Payment.PaymentMethod.Description());
        AddDetailRow(builder, 7, "Check #:", item.Payment.PaperCheckNumber);
        builder.CloseElement();
    }

    /// <summary>
    /// The label sits on the left and the spacer pushes the value to the right edge of the flex
    /// row. The region keeps the inner sequence numbers separate for each call.
    /// </summary>
    private static void AddDetailRow(RenderTreeBuilder builder, int sequence, string label, object? value)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-center gap-3");
        builder.OpenComponent<MudText>(2);
        builder.AddComponentParameter(3, "Typo", Typo.body2);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content => content.AddContent(0, label)));
        builder.CloseComponent();
        builder.OpenComponent<MudSpacer>(5);
        builder.CloseComponent();
        builder.OpenComponent<MudText>(6);
        builder.AddComponentParameter(7, "Typo", Typo.body2);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(content => content.AddContent(0, value)));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    private void BuildPager(RenderTreeBuilder builder)
    {
        // The count covers all employee groups before the quick filter, so the pager's presence
        // does not depend on the search text.
        if (EmployeePayments.Count > 10)
        {
            builder.OpenComponent<MudDataGridPager<IGrouping<string, PayrollItem>>>(0);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Keeps each payment paired with the payday of the payroll it came from, because flattening
    /// and grouping would otherwise lose that link.
    /// </summary>
    private record PayrollItem(DateTime? Payday, CheckPayrollItem Payment);
}
