/*
 * Renders a payroll summary grid with one row per employee, built by flattening the items of every
 * payroll in the injected payroll report state and grouping them by employee id. The render tree
 * is written by hand: BuildRenderTree opens a MudDataGrid and passes it toolbar, column and pager
 * fragments, and each column's cell template hands the row group's combined earnings, taxes,
 * benefits, deductions or reimbursements to a dedicated cell component. The toolbar search box
 * writes _searchString, and the grid's quick filter reads it to match employee names by prefix.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.RazorLib.Controls;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using MudBlazor.Utilities;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Components
{
    public class PayrollSummaryContent : FluxorComponent
    {
        /// <summary>
        /// Bound to the toolbar search field; while it is empty or whitespace, Filter lets every
        /// row through.
        /// </summary>
        private string _searchString = "";

        /// <summary>
        /// Built once in the constructor and shared by all four columns so that cells of different
        /// heights align their content to the top.
        /// </summary>
        private string _cellStyle { get; set; }

        [Inject]
        private IState<Client.Store.Store.Payroll.EarningCodeCase.EarningCodeState> EarningCodeState { get; set; }
        [Inject]
        private IState<Client.Store.Store.Payroll.PayrollReportCase.PayrollReportState> PayrollReportState { get; set; }

        public PayrollSummaryContent()
        {
            _cellStyle = new StyleBuilder().AddStyle("vertical-align", "text-top").Build();
        }

        private List<CheckPayroll> Payrolls => PayrollReportState.Value.Payrolls;
        private List<PRIVETEC.Shared.Payroll.Earning.EarningCodeDto> EarningCodes => EarningCodeState.Value.EarningCodes;
        /// <summary>
        /// Recomputed on every access, so each render and each BuildPager call regroups all items
        /// again; a null Payrolls list gives an empty grid. For example, two payrolls that each
        /// hold an item for employee "A" produce one group "A" with two items, so that row shows
        /// combined values.
        /// </summary>
        private List<IGrouping<string, CheckPayrollItem>> EmployeePayments => Payrolls?
            .SelectMany(x => x.Items)
            .GroupBy(x => x.EmployeeId)
            .ToList() ?? new List<IGrouping<string, CheckPayrollItem>>();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDataGrid<IGrouping<string, CheckPayrollItem>>>(0);
            // The grid calls Filter once per employee group, so rows are hidden without changing
            // EmployeePayments itself.
            builder.AddComponentParameter(1, "QuickFilter", new Func<IGrouping<string, CheckPayrollItem>, bool>(Filter));
            builder.AddComponentParameter(2, "Items", EmployeePayments);
            builder.AddComponentParameter(3, "Elevation", 0);
            builder.AddComponentParameter(4, "Bordered", true);
            builder.AddComponentParameter(5, "Hover", true);
            builder.AddComponentParameter(6, "Dense", false);
            builder.AddComponentParameter(7, "ToolBarContent", (RenderFragment)BuildToolBar);
            builder.AddComponentParameter(8, "Columns", (RenderFragment)BuildColumns);
            builder.AddComponentParameter(9, "PagerContent", (RenderFragment)BuildPager);
            builder.CloseComponent();
        }

        private void BuildToolBar(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudSpacer>(0);
            builder.CloseComponent();

            builder.OpenComponent<TableSearchField>(1);
            builder.AddComponentParameter(2, "Placeholder", "Search by Employee Name");
            builder.AddComponentParameter(3, "SearchString", _searchString);
            // Because the callback is created with this component as its receiver, an update to
            // _searchString makes this component re-render, and the grid then applies the quick
            // filter again.
            builder.AddComponentParameter(4, "SearchStringChanged", EventCallback.Factory.Create<string>(this, value => _searchString = value));
            builder.CloseComponent();
        }

        private void BuildColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TemplateColumn<IGrouping<string, CheckPayrollItem>>>(0);
            builder.AddComponentParameter(1, "Title", "Employee");
            builder.AddComponentParameter(2, "HeaderStyle", HeaderStyle(20, 30));
            builder.AddComponentParameter(3, "CellStyle", _cellStyle);
            builder.AddComponentParameter(4, "InitialDirection", SortDirection.Ascending);
            // Sort key is the group key, which is the employee id and not the displayed name.
            builder.AddComponentParameter(5, "SortBy", new Func<IGrouping<string, CheckPayrollItem>, object>(x => x.Key));
            builder.AddComponentParameter(6, "ShowColumnOptions", false);
            builder.AddComponentParameter(7, "ShowFilterIcon", false);
            builder.AddComponentParameter(8, "Filterable", false);
            builder.AddComponentParameter(9, "Sortable", false);
            builder.AddComponentParameter(10, "CellTemplate", new RenderFragment<CellContext<IGrouping<string, CheckPayrollItem>>>(context => cell =>
            {
                cell.OpenComponent<PayrollContentEmployeeCell>(0);
                cell.AddComponentParameter(1, "Id", context.Item.Key);
                // Details come from the group's first item; GroupBy never yields an empty group,
                // so a value is always found here.
                cell.AddComponentParameter(2, "Employee", context.Item.FirstOrDefault()?.EmployeeDetails);
                cell.AddComponentParameter(3, "Reimbursements", context.Item.SelectMany(x => x.Reimbursements).ToList());
                // A null NetPay counts as zero, so items with net pay of 100 and null sum to 100.
                cell.AddComponentParameter(4, "NetPay", context.Item.Sum(x => x.NetPay.GetValueOrDefault()));
                cell.CloseComponent();
            }));
            builder.CloseComponent();

            // Sequence numbers start at 20, 40 and 60 for the later columns so that every
            // parameter in this method keeps its own fixed sequence number.
            builder.OpenComponent<TemplateColumn<IGrouping<string, CheckPayrollItem>>>(20);
            builder.AddComponentParameter(21, "HeaderStyle", HeaderStyle(25, 40));
            builder.AddComponentParameter(22, "CellStyle", _cellStyle);
            builder.AddComponentParameter(23, "ShowColumnOptions", false);
            builder.AddComponentParameter(24, "ShowFilterIcon", false);
            builder.AddComponentParameter(25, "Filterable", false);
            builder.AddComponentParameter(26, "Sortable", false);
            // Each tuple's Xs is a MudGrid column span out of 12; here 4 + 4 + 4 fills the header
            // row evenly.
            builder.AddComponentParameter(27, "HeaderTemplate", HeaderGrid((4, "Earnings", false), (4, "Hours", true), (4, "Amount", true)));
            builder.AddComponentParameter(28, "CellTemplate", new RenderFragment<CellContext<IGrouping<string, CheckPayrollItem>>>(context => cell =>
            {
                cell.OpenComponent<PayrollContentEarningsCell>(0);
                cell.AddComponentParameter(1, "Earnings", context.Item.SelectMany(x => x.Earnings).ToList());
                cell.AddComponentParameter(2, "Reimbursements", context.Item.SelectMany(x => x.Reimbursements).ToList());
                cell.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<TemplateColumn<IGrouping<string, CheckPayrollItem>>>(40);
            builder.AddComponentParameter(41, "HeaderStyle", HeaderStyle(30, 40));
            builder.AddComponentParameter(42, "CellStyle", _cellStyle);
            builder.AddComponentParameter(43, "ShowColumnOptions", false);
            builder.AddComponentParameter(44, "ShowFilterIcon", false);
            builder.AddComponentParameter(45, "Filterable", false);
            builder.AddComponentParameter(46, "Sortable", false);
            // Two halves of 6 each, one for employer taxes and one for employee taxes.
            builder.AddComponentParameter(47, "HeaderTemplate", HeaderGrid((6, "ER Taxes", false), (6, "EE Taxes", false)));
            builder.AddComponentParameter(48, "CellTemplate", new RenderFragment<CellContext<IGrouping<string, CheckPayrollItem>>>(context => cell =>
            {
                cell.OpenComponent<PayrollContentTaxesCell>(0);
                cell.AddComponentParameter(1, "Taxes", context.Item.SelectMany(x => x.Taxes).ToList());
                cell.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<TemplateColumn<IGrouping<string, CheckPayrollItem>>>(60);
            builder.AddComponentParameter(61, "HeaderStyle", HeaderStyle(25, 15));
            builder.AddComponentParameter(62, "CellStyle", _cellStyle);
            builder.AddComponentParameter(63, "ShowColumnOptions", false);
            builder.AddComponentParameter(64, "ShowFilterIcon", false);
            builder.AddComponentParameter(65, "Filterable", false);
            builder.AddComponentParameter(66, "Sortable", false);
            // A title span of 6 followed by two right-aligned spans of 3, totalling 12.
            builder.AddComponentParameter(67, "HeaderTemplate", HeaderGrid((6, "Deductions", false), (3, "ER", true), (3, "EE", true)));
            builder.AddComponentParameter(68, "CellTemplate", new RenderFragment<CellContext<IGrouping<string, CheckPayrollItem>>>(context => cell =>
            {
                cell.OpenComponent<PayrollContentDeductionsCell>(0);
                cell.AddComponentParameter(1, "Benefits", context.Item.SelectMany(x => x.Benefits).ToList());
                cell.AddComponentParameter(2, "Deductions", context.Item.SelectMany(x => x.Deductions).ToList());
                cell.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildPager(RenderTreeBuilder builder)
        {
            // The pager is added only above ten groups; with exactly ten employees no pager is
            // rendered.
            if (EmployeePayments.Count > 10)
            {
                builder.OpenComponent<MudDataGridPager<IGrouping<string, CheckPayrollItem>>>(0);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// The returned fragment ignores the header context and captures the items array, so the
        /// same labels render on every header pass.
        /// </summary>
        private static RenderFragment<HeaderContext<IGrouping<string, CheckPayrollItem>>> HeaderGrid(params (int Xs, string Text, bool AlignRight)[] items)
        {
            return context => header =>
            {
                header.OpenComponent<MudGrid>(0);
                header.AddComponentParameter(1, "ChildContent", (RenderFragment)(grid =>
                {
                    for (var i = 0; i < items.Length; i++)
                        AddHeaderItem(grid, i, items[i].Xs, items[i].Text, items[i].AlignRight);
                }));
                header.CloseComponent();
            };
        }

        private static void AddHeaderItem(RenderTreeBuilder builder, int sequence, int xs, string text, bool alignRight)
        {
            // Wrapping each item in a region keyed by the loop index gives it its own sequence
            // scope, so the inner numbers 0 to 3 can repeat on every iteration without clashing in
            // the diff.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudItem>(0);
            builder.AddComponentParameter(1, "xs", xs);
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(0);
                // When alignRight is false, the Align parameter is left out, so MudText uses its
                // default alignment.
                if (alignRight)
                    item.AddComponentParameter(1, "Align", Align.Right);
                item.AddComponentParameter(2, "Typo", Typo.subtitle2);
                item.AddComponentParameter(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
                item.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Only min is used to build the width; HeaderStyle(25, 40) sets the column width to 25
        /// percent.
        /// </summary>
        private string HeaderStyle(int min, int max)
        {
            var builder = new StyleBuilder().AddStyle($"width: {min}%;");
            return builder.Build();
        }

        private bool Filter(IGrouping<string, CheckPayrollItem> group)
        {
            // The match is a case-insensitive prefix test on the first item's employee name, so
            // "jo" matches "John Smith" but not "Mary Jones".
            if (!string.IsNullOrWhiteSpace(_searchString))
                return group.FirstOrDefault()?.EmployeeDetails.Name.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase) ?? false;

            return true;
        }
    }
}
