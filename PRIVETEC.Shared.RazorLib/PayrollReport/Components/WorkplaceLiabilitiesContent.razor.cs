/*
 * Builds a payroll liabilities dashboard from payroll earnings, contractor payments, workplaces
 * and earning codes. The `Liabilities` property flattens earnings and contractor payments into one
 * row per earning type and workplace, plus one contractor row per workplace, and drops zero
 * amounts. `WorkplaceLiabilities` rolls those rows up per workplace. The overview averages, the
 * bar chart and the data grid with footer totals are all drawn from these properties in
 * `BuildRenderTree`. Both properties are recomputed on every access, and the chart reference
 * captured during rendering is refreshed after each render.
 */
using ApexCharts;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.RazorLib.Workplace.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System.Linq;
using System.Linq.Expressions;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Components;

public class WorkplaceLiabilitiesContent : ComponentBase
{
    [CascadingParameter(Name = "DarkMode")]
    public bool DarkMode { get; set; }

    [Parameter]
    [EditorRequired]
    public List<WorkplaceDto> Workplaces { get; set; } = [];
    [Parameter]
    [EditorRequired]
    public List<CheckPayroll> Payrolls { get; set; } = [];
    [Parameter]
    [EditorRequired]
    public List<EarningCodeDto> EarningCodes { get; set; } = [];

    /// <summary>
    /// Earnings without a workplace are skipped. The type comes from the earning itself, or else
    /// from the matching earning code; it may still be null if no code matches. Each row's
    /// workplace is resolved by comparing the earning's workplace string with `CheckWorkplaceId`.
    /// </summary>
    private List<Liability> Liabilities => Payrolls
        .SelectMany(x => x.Items)
        .SelectMany(i => i.Earnings)
        .Where(x => !string.IsNullOrWhiteSpace(x.Workplace))
        .GroupBy(x => new
        {
            Type = x.Type ??
                   this.GetEarningCodeType(x.EarningCode),
            Workplace = x.Workplace
        })
        .Select(x => new Liability(
            Description: x.Key.Type.Description(),
            WorkplaceId: Workplaces.FirstOrDefault(w => x.Key.Workplace == w.CheckWorkplaceId)?.PublicId,
            WorkplaceName: Workplaces.FirstOrDefault(w => x.Key.Workplace == w.CheckWorkplaceId)?.Name,
            Hours: x.Sum(e => e.Hours) is 0 ? null : x.Sum(e => e.Hours),
            Amount: x.Sum(e => e.Amount ?? 0)))
        .Concat(Payrolls
            .SelectMany(x => x.ContractorPayments)
            .Where(x => !string.IsNullOrWhiteSpace(x.WorkplaceId))
            .GroupBy(x => x.WorkplaceId)
            .Select(group => group.Squash(x => new Liability(
                Description: "Contractor",
                WorkplaceId: Workplaces.FirstOrDefault(w => group.Key == w.CheckWorkplaceId)?.PublicId,
                WorkplaceName: Workplaces.FirstOrDefault(w => group.Key == w.CheckWorkplaceId)?.Name,
                Hours: x.Sum(payment => payment.Hours ?? 0),
                Amount: x.Sum(payment => payment.Amount ?? 0)))))
        .Where(x => x.Amount != decimal.Zero)
        .ToList();

    /// <summary>
    /// Rolls the liability rows up by resolved workplace id. For example, a workplace with Regular
    /// 1000 over 40 hours and Contractor 500 over 0 hours gives Amount 1500 and Hours 40. Null
    /// hours count as 0.
    /// </summary>
    private List<WorkplaceLiability> WorkplaceLiabilities => Liabilities
        .GroupBy(x => x.WorkplaceId)
        .Select(group => new WorkplaceLiability(
            WorkplaceId: Workplaces.FirstOrDefault(x => x.PublicId == group.Key)?.PublicId,
            WorkplaceName: Workplaces.FirstOrDefault(x => x.PublicId == group.Key)?.Name,
            Hours: group.Sum(x => x.Hours ?? 0),
            Amount: group.Sum(x => x.Amount)))
        .ToList();

    private ApexChartOptions<WorkplaceLiability> _options = new();
    /// <summary>
    /// Assigned by the component reference capture in `RenderChart`, so it is only set once the
    /// first render has happened.
    /// </summary>
    private ApexChart<WorkplaceLiability> _apexChart = null!;

    /// <summary>
    /// Sets up the chart options: a horizontal bar chart with the amount axis shown in whole
    /// dollars. The theme follows `DarkMode` as read here at initialization; it is not reapplied if
    /// the value changes later.
    /// </summary>
    protected override void OnInitialized()
    {
        base.OnInitialized();

        _options.Xaxis = new XAxis
        {
            Title = new AxisTitle
            {
                Text = "Liability Amount (USD)"
            },
            DecimalsInFloat = 0
        };

        _options.PlotOptions = new PlotOptions
        {
            Bar = new PlotOptionsBar
            {
                Horizontal = true
            }
        };

        _options.Theme = new Theme
        {
            Mode = DarkMode
                ? Mode.Dark
                : Mode.Light,
            Palette = PaletteType.Palette1
        };
    }

    /// <summary>
    /// Runs after every render, including the first, by which time `_apexChart` has been captured.
    /// It pushes the freshly recomputed workplace series into the chart.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await _apexChart.UpdateSeriesAsync();
    }
    
    /// <summary>
    /// Returns null when no earning code has the given id.
    /// </summary>
    private CheckEarningType? GetEarningCodeType(string earningCodeId)
        => EarningCodes
            .FirstOrDefault(x => x.CheckEarningCodeId == earningCodeId)
            ?.Type;

    /// <summary>
    /// Lays out a grid with the overview and the chart side by side (6 of 12 columns each at md and
    /// above) and the liabilities table at full width below. All three stack at xs.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(grid =>
        {
            AddGridItem(grid, 0, 6, RenderOverview);
            AddGridItem(grid, 1, 6, RenderChart);
            AddGridItem(grid, 2, null, RenderLiabilitiesTable);
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Wraps the content in a region, so the sequence numbers inside restart at 0 for every grid
    /// item. When `md` is null, that parameter is left out and the item takes the width set by
    /// `xs`.
    /// </summary>
    private static void AddGridItem(RenderTreeBuilder builder, int sequence, int? md, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        if (md.HasValue)
            builder.AddComponentParameter(1, "md", md.Value);
        builder.AddComponentParameter(2, "xs", 12);
        builder.AddComponentParameter(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderOverview(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "d-flex flex-column pa-6");
        builder.AddComponentParameter(2, "Elevation", 8);
        builder.AddComponentParameter(3, "Height", "100%");
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenElement(0, "div");
            AddText(paper, 1, Typo.subtitle1, "Workplaces Overview", "fw-bold");
            paper.OpenComponent<MudDivider>(2);
            paper.AddComponentParameter(3, "Class", "mt-1 mb-3");
            paper.CloseComponent();
            paper.CloseElement();

            // The sequence numbers stay the same on every loop pass, so each workplace row is
            // diffed as the same static block.
            foreach (var workplace in Workplaces)
            {
                paper.OpenElement(4, "div");
                paper.AddAttribute(5, "class", "d-flex align-center gap-4 pb-8");
                paper.OpenElement(6, "div");
                paper.AddAttribute(7, "class", "d-flex align-center gap-2");
                paper.OpenComponent<WorkplaceActiveDot>(8);
                paper.AddComponentParameter(9, "Workplace", workplace);
                paper.CloseComponent();
                AddText(paper, 10, Typo.body1, workplace.Name);
                paper.CloseElement();
                paper.OpenComponent<MudSpacer>(11);
                paper.CloseComponent();
                AddText(paper, 12, Typo.body1, workplace.Address.FullAddress, align: MudBlazor.Align.Right);
                paper.CloseElement();
            }

            paper.OpenElement(13, "div");
            paper.AddAttribute(14, "class", "d-flex align-center gap-4 mt-auto");
            // The cast to decimal? makes `Average` return null instead of throwing when there are
            // no workplace rows; `GetValueOrDefault` then shows 0. For example, workplaces
            // totalling 1000 and 3000 show 2000.
            AddSummary(paper, 15,
                WorkplaceLiabilities.Average(x => (decimal?)x.Amount).GetValueOrDefault().ToCurrency(),
                "Average Liabilities");
            paper.OpenComponent<MudSpacer>(16);
            paper.CloseComponent();
            // This is the mean of the per-workplace hour totals, rounded to two decimals, and it
            // shows 0 when no rows exist.
            AddSummary(paper, 17,
                Math.Round(WorkplaceLiabilities.Average(x => x.Hours).GetValueOrDefault(), 2),
                "Average Hours");
            paper.CloseElement();
        }));
        builder.CloseComponent();
    }

    private void RenderChart(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-2 pb-0");
        builder.AddComponentParameter(2, "Elevation", 8);
        builder.AddComponentParameter(3, "Height", "100%");
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<ApexChart<WorkplaceLiability>>(0);
            paper.AddComponentParameter(1, "Options", _options);
            paper.AddComponentParameter(2, "Height", 350);
            // Each bar is one workplace: its name on the category axis, its total amount as the
            // value, sorted with the largest amount first.
            paper.AddComponentParameter(3, "ChildContent", (RenderFragment)(chart =>
            {
                chart.OpenComponent<ApexPointSeries<WorkplaceLiability>>(0);
                chart.AddComponentParameter(1, "Items", WorkplaceLiabilities);
                chart.AddComponentParameter(2, "SeriesType", ApexCharts.SeriesType.Bar);
                chart.AddComponentParameter(3, "XValue", (Func<WorkplaceLiability, object>)(x => x.WorkplaceName));
                chart.AddComponentParameter(4, "YValue", (Func<WorkplaceLiability, decimal?>)(x => x.Amount));
                chart.AddComponentParameter(5, "OrderByDescending", (Func<DataPoint<WorkplaceLiability>, object>)(e => e.Y));
                chart.CloseComponent();
            }));
            // Stores the rendered chart instance so `OnAfterRenderAsync` can call
            // `UpdateSeriesAsync` on it.
            paper.AddComponentReferenceCapture(4, chart => _apexChart = (ApexChart<WorkplaceLiability>)chart);
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderLiabilitiesTable(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-6");
        builder.AddComponentParameter(2, "Elevation", 8);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenElement(0, "div");
            paper.AddAttribute(1, "class", "d-flex align-start gap-5 w-100");
            paper.OpenElement(2, "div");
            paper.AddAttribute(3, "class", "flex-grow-1");
            AddText(paper, 4, Typo.subtitle1, "Liabilities", "mb-4 fw-bold");
            paper.OpenElement(5, "div");
            // The grid lists every liability row. With multiple sort mode, the initial Workplace
            // ascending and Amount descending directions apply together.
            paper.OpenComponent<MudDataGrid<Liability>>(6);
            paper.AddComponentParameter(7, "Items", Liabilities);
            paper.AddComponentParameter(8, "SortMode", MudBlazor.SortMode.Multiple);
            paper.AddComponentParameter(9, "Filterable", false);
            paper.AddComponentParameter(10, "Elevation", 0);
            paper.AddComponentParameter(11, "Dense", false);
            paper.AddComponentParameter(12, "Hover", true);
            paper.AddComponentParameter(13, "Columns", (RenderFragment)RenderColumns);
            paper.CloseComponent();
            // Shows a message under the grid only when no non-zero liability rows exist.
            if (!Liabilities.Any())
                AddText(paper, 14, Typo.subtitle1, "No Earnings Found", "fw-bold w-100 mt-3", MudBlazor.Align.Center);
            paper.CloseElement();
            paper.CloseElement();
            paper.CloseElement();
        }));
        builder.CloseComponent();
    }

    private void RenderColumns(RenderTreeBuilder columns)
    {
        columns.OpenComponent<PropertyColumn<Liability, string>>(0);
        columns.AddComponentParameter(1, "Title", "Workplace");
        columns.AddComponentParameter(2, "Property", (Expression<Func<Liability, string>>)(x => x.WorkplaceName));
        columns.AddComponentParameter(3, "InitialDirection", MudBlazor.SortDirection.Ascending);
        columns.CloseComponent();

        columns.OpenComponent<PropertyColumn<Liability, string>>(4);
        columns.AddComponentParameter(5, "Property", (Expression<Func<Liability, string>>)(x => x.Description));
        columns.CloseComponent();

        columns.OpenComponent<PropertyColumn<Liability, decimal?>>(6);
        columns.AddComponentParameter(7, "Property", (Expression<Func<Liability, decimal?>>)(x => x.Hours));
        // Totals the hours of the rows the grid passes to the footer, skipping blank (null) hours.
        // Nothing is drawn when there are no liabilities.
        columns.AddComponentParameter(8, "FooterTemplate", (RenderFragment<FooterContext<Liability>>)(context => footer =>
        {
            if (Liabilities.Any())
                AddText(footer, 0, Typo.body2, context.Items.Sum(x => x.Hours), "fw-bold");
        }));
        columns.CloseComponent();

        columns.OpenComponent<PropertyColumn<Liability, decimal>>(9);
        columns.AddComponentParameter(10, "Property", (Expression<Func<Liability, decimal>>)(x => x.Amount));
        columns.AddComponentParameter(11, "InitialDirection", MudBlazor.SortDirection.Descending);
        // Totals the amounts of the rows passed to the footer and formats the result as currency.
        // It is also hidden when there are no liabilities.
        columns.AddComponentParameter(12, "FooterTemplate", (RenderFragment<FooterContext<Liability>>)(context => footer =>
        {
            if (Liabilities.Any())
                AddText(footer, 0, Typo.body2, context.Items.Sum(x => x.Amount).ToCurrency(), "fw-bold");
        }));
        columns.CloseComponent();
    }

    /// <summary>
    /// Draws a large bold value with a smaller label beside it, inside its own region so the inner
    /// sequence numbers start at 0.
    /// </summary>
    private static void AddSummary(RenderTreeBuilder builder, int sequence, object? value, string label)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-end gap-4");
        AddText(builder, 2, Typo.h4, value, "fw-bold");
        AddText(builder, 3, Typo.body1, label);
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders the content as text inside a `MudText` with the given typography. The class and
    /// alignment parameters are added only when supplied, so `MudText` keeps its own defaults
    /// otherwise. The region keeps the inner sequence numbers separate from the caller's.
    /// </summary>
    private static void AddText(RenderTreeBuilder builder, int sequence, Typo typo, object? content,
        string? cssClass = null, MudBlazor.Align? align = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        if (cssClass is not null)
            builder.AddComponentParameter(1, "Class", cssClass);
        if (align.HasValue)
            builder.AddComponentParameter(2, "Align", align.Value);
        builder.AddComponentParameter(3, "Typo", typo);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(text => text.AddContent(0, content)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// One table row: either an earning type at a workplace, or all contractor payments at a
    /// workplace.
    /// </summary>
    private record Liability(
        string Description,
        Guid? WorkplaceId,
        string WorkplaceName,
        decimal? Hours,
        decimal Amount);
    
    /// <summary>
    /// The per-workplace totals that drive the chart and the overview averages.
    /// </summary>
    private record WorkplaceLiability(
        Guid? WorkplaceId,
        string WorkplaceName,
        decimal? Hours,
        decimal Amount);
}
