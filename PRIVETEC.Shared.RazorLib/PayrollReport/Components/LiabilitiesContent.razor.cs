/*
 * Builds a payroll liabilities report that sums earnings, benefits and taxes across every given
 * payroll and shows each category as a bar chart and as a sortable data grid with totals. The
 * three computed lists are rebuilt on each access, so BuildRenderTree reads each one once and
 * hands the same list to its chart, its grid and its footer totals. Chart options are set in
 * OnInitialized, and each chart component reference is captured during rendering.
 * OnAfterRenderAsync then pushes the current series into those charts after every render.
 */
using System.Linq.Expressions;
using ApexCharts;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Earnings;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Components;

/// <summary>
/// Renders its markup from code, with each helper opening a region so it can number its own frames
/// from zero.
/// </summary>
public class LiabilitiesContent : ComponentBase
{
    /// <summary>
    /// Gets or sets whether the application is in dark mode.
    /// </summary>
    [CascadingParameter(Name = "DarkMode")]
    public bool DarkMode { get; set; }

    [Parameter]
    [EditorRequired]
    public List<CheckPayroll> Payrolls { get; set; }

    [Parameter]
    [EditorRequired]
    public List<EarningCodeDto> EarningCodes { get; set; }

    [Parameter]
    [EditorRequired]
    public RenderFragment ChildContent { get; set; }

    /// <summary>
    /// Groups employee earnings by their type, or by the type of the matching earning code when the
    /// earning has none. A null Amount counts as zero, and an hours total of zero becomes null so
    /// the Hours column stays blank. Reimbursement, contractor payment and contractor reimbursement
    /// rows are added through AddItem and Squash. Rows whose amount is zero are then dropped, and
    /// the rest are ordered from largest to smallest amount.
    /// </summary>
    private List<Earning> Earnings =>
        Payrolls.SelectMany(x => x.Items)
            .SelectMany(x => x.Earnings)
            .GroupBy(x => x.Type ?? GetEarningCodeType(x.EarningCode))
            .Select(x => new Earning(x.Key.Description(), x.Sum(e => e.Hours) is 0 ? null : x.Sum(e => e.Hours), x.Sum(e => e.Amount ?? 0)))
        .AddItem(Payrolls.SelectMany(x => x.Items)
            .SelectMany(x => x.Reimbursements)
            .Squash(x => new Earning("Reimbursements", null, x.Sum(p => p.Amount ?? 0))))
        .AddItem(Payrolls.SelectMany(x => x.ContractorPayments)
            .Squash(x => new Earning("Contractor Payments", x.Sum(p => p.Hours) is 0 ? null : x.Sum(p => p.Hours), x.Sum(p => p.Amount ?? 0))))
        .AddItem(Payrolls.SelectMany(x => x.ContractorPayments)
            .Squash(x => new Earning("Contractor Reimbursements", null, x.Sum(p => p.Reimbursement ?? 0))))
        .Where(x => x.Amount != 0)
        .OrderByDescending(x => x.Amount)
            .ToList();

    /// <summary>
    /// Sums company and employee contributions per benefit type, turning a zero total into null.
    /// With descending order on a nullable decimal, a type with no company contribution sorts after
    /// every type that has one.
    /// </summary>
    private List<Benefit> Benefits =>
        Payrolls.SelectMany(x => x.Items)
            .SelectMany(x => x.Benefits)
            .GroupBy(x => x.Type)
            .Select(x => new Benefit(
                x.Key.Description(),
                x.Sum(b => b.CompanyContribution) is 0 ? null : x.Sum(b => b.CompanyContribution),
                x.Sum(b => b.EmployeeContribution) is 0 ? null : x.Sum(b => b.EmployeeContribution)))
            .OrderByDescending(x => x.ERAmount)
            .ToList();

    /// <summary>
    /// Groups taxes by their description text and splits each group by payer. For example, "FICA"
    /// entries of 50 paid by the company and 50 paid by the employee give Tax("FICA", 50, 50). A
    /// side that sums to zero becomes null.
    /// </summary>
    private List<Tax> Taxes =>
        Payrolls.SelectMany(x => x.Items)
            .SelectMany(x => x.Taxes)
            .GroupBy(x => x.Description)
            .Select(x => new Tax(
                x.Key,
                x.Where(b => b.Payer == CheckTaxPayer.Company).Sum(b => b.Amount) == 0
                    ? null
                    : x.Where(b => b.Payer == CheckTaxPayer.Company).Sum(b => b.Amount),
                x.Where(b => b.Payer == CheckTaxPayer.Employee).Sum(b => b.Amount) == 0
                    ? null
                    : x.Where(b => b.Payer == CheckTaxPayer.Employee).Sum(b => b.Amount)))
            .OrderByDescending(x => x.ERAmount)
            .ToList();

    /// <summary>
    /// Configures the three charts the same way except for the x-axis title. The theme mode is read
    /// from DarkMode only here, once per component instance.
    /// </summary>
    protected override void OnInitialized()
    {
        base.OnInitialized();

        // Earnings Chart
        _optionsEarning.Xaxis = new XAxis { Title = new AxisTitle { Text = "Earnings" } };
        _optionsEarning.Yaxis = [new YAxis { Title = new AxisTitle { Text = "Amount (USD)" }, SeriesName = "Amount (USD)", DecimalsInFloat = 0 }];
		_optionsEarning.Theme = new Theme { Mode = DarkMode ? Mode.Dark : Mode.Light, Palette = PaletteType.Palette1 };

        // Benefits Chart
        _optionsBenefit.Xaxis = new XAxis { Title = new AxisTitle { Text = "Benefits" } };
        _optionsBenefit.Yaxis = [new YAxis { Title = new AxisTitle { Text = "Amount (USD)" }, SeriesName = "Amount (USD)", DecimalsInFloat = 0 }];
		_optionsBenefit.Theme = new Theme { Mode = DarkMode ? Mode.Dark : Mode.Light, Palette = PaletteType.Palette1 };

		// Taxes Chart
		_optionsTax.Xaxis = new XAxis { Title = new AxisTitle { Text = "Taxes" } };
        _optionsTax.Yaxis = [new YAxis { Title = new AxisTitle { Text = "Amount (USD)" }, SeriesName = "Amount (USD)", DecimalsInFloat = 0 }];
		_optionsTax.Theme = new Theme { Mode = DarkMode ? Mode.Dark : Mode.Light, Palette = PaletteType.Palette1 };
	}

	/// <summary>
	/// The options objects are created with the component and changed in place by OnInitialized
	/// before they reach the charts.
	/// </summary>
	private readonly ApexChartOptions<Earning> _optionsEarning = new();
    /// <summary>
    /// Stays null until the first render assigns it through the reference capture in
    /// RenderChartItem.
    /// </summary>
    private ApexChart<Earning> _apexChartEarning;

    private readonly ApexChartOptions<Benefit> _optionsBenefit = new();
    private ApexChart<Benefit> _apexChartBenefit;

    private readonly ApexChartOptions<Tax> _optionsTax = new();
    private ApexChart<Tax> _apexChartTax;

    /// <summary>
    /// Runs after every render, not just the first, so chart series follow the lists rebuilt in
    /// BuildRenderTree. By this point each chart reference has been captured during that render.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await _apexChartEarning.UpdateSeriesAsync(true);
        await _apexChartBenefit.UpdateSeriesAsync(true);
        await _apexChartTax.UpdateSeriesAsync(true);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Reads each computed property once, because every access re-runs its whole LINQ query.
        var earnings = Earnings;
        var benefits = Benefits;
        var taxes = Taxes;

        builder.OpenComponent<MudGrid>(0);
        // Each chart sits in its own region, so the sequence numbers inside RenderChartItem start
        // again at zero without clashing with those here.
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenRegion(2);
            // The earnings chart plots Amount, while the benefit and tax charts plot only the
            // company share, ERAmount.
            RenderChartItem(grid, _optionsEarning, earnings, x => x.Type, x => x.Amount, chart => _apexChartEarning = chart);
            grid.CloseRegion();

            grid.OpenRegion(3);
            RenderChartItem(grid, _optionsBenefit, benefits, x => x.Type, x => x.ERAmount, chart => _apexChartBenefit = chart);
            grid.CloseRegion();

            grid.OpenRegion(4);
            RenderChartItem(grid, _optionsTax, taxes, x => x.Description, x => x.ERAmount, chart => _apexChartTax = chart);
            grid.CloseRegion();

            grid.OpenComponent<MudItem>(5);
            grid.AddComponentParameter(6, "xs", 12);
            grid.AddComponentParameter(7, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudPaper>(8);
                item.AddComponentParameter(9, "Class", "pa-6");
                item.AddComponentParameter(10, "Elevation", 8);
                item.AddComponentParameter(11, "ChildContent", (RenderFragment)(paper =>
                {
                    // Places the caller's content above the divider and the three grids.
                    paper.AddContent(12, ChildContent);
                    paper.OpenComponent<MudDivider>(13);
                    paper.AddComponentParameter(14, "Class", "mt-1 mb-3");
                    paper.CloseComponent();

                    paper.OpenElement(15, "div");
                    paper.AddAttribute(16, "class", "d-flex align-start gap-5 w-100");

                    paper.OpenRegion(17);
                    RenderGridSection(paper, "Earnings", earnings, columns =>
                    {
                        RenderColumn<Earning, string>(columns, 0, x => x.Type);
                        RenderColumn<Earning, decimal?>(columns, 1, x => x.Hours);
                        // Earnings start sorted by amount from largest to smallest. The footer
                        // shows the grand total as currency in the current culture.
                        RenderColumn<Earning, decimal>(columns, 2, x => x.Amount, format: "C",
                            initialDirection: MudBlazor.SortDirection.Descending,
                            footer: TotalFooter(earnings, items => items.Sum(x => x.Amount).ToString("C")));
                    }, "No Earnings Found");
                    paper.CloseRegion();

                    paper.OpenComponent<MudSpacer>(18);
                    paper.CloseComponent();

                    paper.OpenRegion(19);
                    RenderGridSection(paper, "Benefits", benefits, columns =>
                    {
                        // Benefits start sorted alphabetically by type, even though the list
                        // itself is ordered by company amount.
                        RenderColumn<Benefit, string>(columns, 0, x => x.Type,
                            initialDirection: MudBlazor.SortDirection.Ascending);
                        RenderColumn<Benefit, decimal?>(columns, 1, x => x.ERAmount, "Company", "C",
                            footer: TotalFooter(benefits, items => items.Sum(x => x.ERAmount)?.ToString("C")));
                        RenderColumn<Benefit, decimal?>(columns, 2, x => x.EEAmount, "Employee", "C",
                            footer: TotalFooter(benefits, items => items.Sum(x => x.EEAmount)?.ToString("C")));
                    }, "No Benefit Contributions Found");
                    paper.CloseRegion();

                    paper.OpenComponent<MudSpacer>(20);
                    paper.CloseComponent();

                    paper.OpenRegion(21);
                    RenderGridSection(paper, "Taxes", taxes, columns =>
                    {
                        RenderColumn<Tax, string>(columns, 0, x => x.Description);
                        RenderColumn<Tax, decimal?>(columns, 1, x => x.ERAmount, "Company", "C",
                            footer: TotalFooter(taxes, items => items.Sum(x => x.ERAmount)?.ToString("C")));
                        RenderColumn<Tax, decimal?>(columns, 2, x => x.EEAmount, "Employee", "C",
                            footer: TotalFooter(taxes, items => items.Sum(x => x.EEAmount)?.ToString("C")));
                    }, "No Tax Payments Found");
                    paper.CloseRegion();

                    paper.CloseElement();
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Hours is null when its group's hours summed to zero.
    /// </summary>
    private record Earning(string Type, decimal? Hours, decimal Amount);
    /// <summary>
    /// ERAmount holds the company share and EEAmount the employee share, matching the grid's
    /// "Company" and "Employee" column titles.
    /// </summary>
    private record Benefit(string Type, decimal? ERAmount, decimal? EEAmount);
    private record Tax(string Description, decimal? ERAmount, decimal? EEAmount);

    /// <summary>
    /// Returns the type of the first earning code whose id matches. It returns null when no code
    /// matches.
    /// </summary>
    private CheckEarningType? GetEarningCodeType(string earningCodeId)
    {
        return EarningCodes.FirstOrDefault(x => x.CheckEarningCodeId == earningCodeId)?.Type;
    }

    /// <summary>
    /// Wraps one bar chart in a grid item that is a third of the row on medium screens and full
    /// width on extra-small screens. The xValue labels each bar, yValue sets its height, and
    /// capture stores the rendered chart so OnAfterRenderAsync can refresh its series.
    /// </summary>
    private static void RenderChartItem<TItem>(RenderTreeBuilder builder, ApexChartOptions<TItem> options, IEnumerable<TItem> items,
        Func<TItem, object> xValue, Func<TItem, decimal?> yValue, Action<ApexChart<TItem>> capture) where TItem : class
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "md", 4);
        builder.AddComponentParameter(2, "xs", 12);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(4);
            item.AddComponentParameter(5, "Class", "pa-2 pb-0");
            item.AddComponentParameter(6, "Elevation", 8);
            item.AddComponentParameter(7, "Height", "100%");
            item.AddComponentParameter(8, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<ApexChart<TItem>>(9);
                paper.AddComponentParameter(10, "Options", options);
                paper.AddComponentParameter(11, "Height", 350);
                paper.AddComponentParameter(12, "ChildContent", (RenderFragment)(chart =>
                {
                    chart.OpenComponent<ApexPointSeries<TItem>>(13);
                    chart.AddComponentParameter(14, "Items", items);
                    chart.AddComponentParameter(15, "SeriesType", SeriesType.Bar);
                    chart.AddComponentParameter(16, "XValue", xValue);
                    chart.AddComponentParameter(17, "YValue", yValue);
                    chart.CloseComponent();
                }));
                // Hands the chart instance to the caller's capture action each time Blazor sets
                // the reference.
                paper.AddComponentReferenceCapture(18, reference => capture((ApexChart<TItem>)reference));
                paper.CloseComponent();
            }));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders a titled block holding a dense, hoverable grid with multi-column sorting and no
    /// filtering. The columns fragment supplies the grid's column definitions.
    /// </summary>
    private static void RenderGridSection<TItem>(RenderTreeBuilder builder, string title, List<TItem> items, RenderFragment columns, string emptyText)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex-grow-1");

        builder.OpenComponent<MudText>(2);
        builder.AddComponentParameter(3, "Class", "mb-4 fw-bold");
        builder.AddComponentParameter(4, "Typo", Typo.subtitle1);
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(text => text.AddContent(6, title)));
        builder.CloseComponent();

        builder.OpenElement(7, "div");
        builder.OpenComponent<MudDataGrid<TItem>>(8);
        builder.AddComponentParameter(9, "Items", items);
        builder.AddComponentParameter(10, "SortMode", SortMode.Multiple);
        builder.AddComponentParameter(11, "Filterable", false);
        builder.AddComponentParameter(12, "Elevation", 0);
        builder.AddComponentParameter(13, "Dense", true);
        builder.AddComponentParameter(14, "Hover", true);
        builder.AddComponentParameter(15, "Columns", columns);
        builder.CloseComponent();

        // The grid is still rendered when the list is empty. This message is simply added below
        // it.
        if (!items.Any())
        {
            builder.OpenComponent<MudText>(16);
            builder.AddComponentParameter(17, "Class", "fw-bold w-100 mt-3");
            builder.AddComponentParameter(18, "Align", MudBlazor.Align.Center);
            builder.AddComponentParameter(19, "Typo", Typo.subtitle1);
            builder.AddComponentParameter(20, "ChildContent", (RenderFragment)(text => text.AddContent(21, emptyText)));
            builder.CloseComponent();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Adds one PropertyColumn inside a region opened at the caller's sequence, so calls numbered
    /// 0, 1 and 2 in the same fragment get distinct frames. Title, format, initial sort direction
    /// and footer are set only when given, so a missing argument leaves the column's own default in
    /// place.
    /// </summary>
    private static void RenderColumn<TItem, TProperty>(RenderTreeBuilder builder, int sequence, Expression<Func<TItem, TProperty>> property,
        string title = null, string format = null, MudBlazor.SortDirection? initialDirection = null,
        RenderFragment<FooterContext<TItem>> footer = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<PropertyColumn<TItem, TProperty>>(0);
        builder.AddComponentParameter(1, "Property", property);
        if (title != null)
            builder.AddComponentParameter(2, "Title", title);
        if (format != null)
            builder.AddComponentParameter(3, "Format", format);
        if (initialDirection.HasValue)
            builder.AddComponentParameter(4, "InitialDirection", initialDirection.Value);
        if (footer != null)
            builder.AddComponentParameter(5, "FooterTemplate", footer);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds a footer template that renders nothing for an empty list. Otherwise it formats the
    /// caller's total over the rows the grid passes in its footer context. Summing nullable amounts
    /// skips nulls, so company amounts of 100, null and 25 total 125.
    /// </summary>
    private static RenderFragment<FooterContext<TItem>> TotalFooter<TItem>(List<TItem> items, Func<IEnumerable<TItem>, string> total) =>
        context => footer =>
        {
            if (!items.Any())
                return;

            footer.OpenComponent<MudText>(0);
            footer.AddComponentParameter(1, "Class", "fw-bold");
            footer.AddComponentParameter(2, "Typo", Typo.body2);
            // The total is recomputed from context.Items each time the footer renders. The empty
            // check above uses the full list captured when the template was built.
            footer.AddComponentParameter(3, "ChildContent", (RenderFragment)(text => text.AddContent(4, total(context.Items))));
            footer.CloseComponent();
        };
}
