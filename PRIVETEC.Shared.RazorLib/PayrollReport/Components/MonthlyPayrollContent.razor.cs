/*
 * Builds a monthly payroll dashboard: a full-width panel for the caller's content, then five bar
 * charts of per-month payroll sums. MonthlyPayrolls groups Payrolls by the calendar month of each
 * entry in Months, and sums every CheckTotals field into one PayrollTotals per month. Earnings,
 * Benefits, Deductions and Taxes filter and sort that list for the four smaller charts.
 * OnInitialized sets each chart's options. BuildRenderTree captures the chart references, and
 * OnAfterRenderAsync uses them to refresh the series after every render.
 */
using ApexCharts;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Components
{
    public class MonthlyPayrollContent : ComponentBase
    {
        /// <summary>
        /// Read only when OnInitialized builds the chart options, so a later change does not
        /// re-theme the charts.
        /// </summary>
        [CascadingParameter(Name = "DarkMode")]
        public bool DarkMode { get; set; }
        [Parameter, EditorRequired] public List<CheckPayroll> Payrolls { get; set; } = null!;
        /// <summary>
        /// Sets which months get a bar and in what order; only the year and month of each value are
        /// used.
        /// </summary>
        [Parameter, EditorRequired] public List<DateTime> Months { get; set; } = null!;
        [Parameter, EditorRequired] public RenderFragment ChildContent { get; set; } = null!;

        /// <summary>
        /// Recomputed on every access, including by each of the four derived lists below. For each
        /// month, the payrolls whose Payday falls in that year and month are given to Squash. Its
        /// lambda sums every total field, counting a null Totals as 0, and labels the result with
        /// the month formatted as "MMM yyyy" (culture-dependent).
        /// </summary>
        private List<PayrollTotals> MonthlyPayrolls => Months
            .Select(month => Payrolls.Where(x => x.Payday.Value.Year == month.Year
                      && x.Payday.Value.Month == month.Month)
                .Squash(x => new PayrollTotals(month.ToString("MMM yyyy"), new CheckTotals()
                {
                    EmployeeGross = x.Sum(t => t.Totals?.EmployeeGross ?? 0),
                    EmployeeReimbursements = x.Sum(t => t.Totals?.EmployeeReimbursements ?? 0),
                    EmployeeTaxes = x.Sum(t => t.Totals?.EmployeeTaxes ?? 0),
                    EmployeeBenefits = x.Sum(t => t.Totals?.EmployeeBenefits ?? 0),
                    PostTaxDeductions = x.Sum(t => t.Totals?.PostTaxDeductions ?? 0),
                    EmployeeNet = x.Sum(t => t.Totals?.EmployeeNet ?? 0),
                    ContractorGross = x.Sum(t => t.Totals?.ContractorGross ?? 0),
                    ContractorReimbursements = x.Sum(t => t.Totals?.ContractorReimbursements ?? 0),
                    ContractorNet = x.Sum(t => t.Totals?.ContractorNet ?? 0),
                    CompanyTaxes = x.Sum(t => t.Totals?.CompanyTaxes ?? 0),
                    CompanyBenefits = x.Sum(t => t.Totals?.CompanyBenefits ?? 0),
                    Liability = x.Sum(t => t.Totals?.Liability ?? 0),
                    CashRequirement = x.Sum(t => t.Totals?.CashRequirement ?? 0)
                }))).ToList();
        /// <summary>
        /// Drops months whose combined employee and contractor gross is zero and sorts the rest
        /// largest first. For example, sums of 150, 0 and 200 become the bars 200, then 150.
        /// </summary>
        private List<PayrollTotals> Earnings => MonthlyPayrolls.Where(x => (x.Totals.EmployeeGross + x.Totals.ContractorGross) != 0)
            .OrderByDescending(x => x.Totals.EmployeeGross + x.Totals.ContractorGross).ToList();
        private List<PayrollTotals> Benefits => MonthlyPayrolls.Where(x => (x.Totals.CompanyBenefits + x.Totals.EmployeeBenefits) != 0)
            .OrderByDescending(x => x.Totals.CompanyBenefits + x.Totals.EmployeeBenefits).ToList();
        private List<PayrollTotals> Deductions => MonthlyPayrolls.Where(x => x.Totals.PostTaxDeductions != 0)
            .OrderByDescending(x => x.Totals.PostTaxDeductions).ToList();
        private List<PayrollTotals> Taxes => MonthlyPayrolls.Where(x => (x.Totals.CompanyTaxes + x.Totals.EmployeeTaxes) != 0)
            .OrderByDescending(x => x.Totals.CompanyTaxes + x.Totals.EmployeeTaxes).ToList();
        /// <summary>
        /// Each options object is filled once by SetChartOptions and passed to its chart on every
        /// render.
        /// </summary>
        private ApexChartOptions<PayrollTotals> _optionsLiabilities = new();
        private ApexChartOptions<PayrollTotals> _optionsGrossEarnings = new();
        private ApexChartOptions<PayrollTotals> _optionsBenefits = new();
        private ApexChartOptions<PayrollTotals> _optionsDeductions = new();
        private ApexChartOptions<PayrollTotals> _optionsTaxes = new();
        /// <summary>
        /// Assigned through reference capture during the first render and used afterwards by
        /// OnAfterRenderAsync.
        /// </summary>
        private ApexChart<PayrollTotals> _apexChartLiabilities = null!;
        private ApexChart<PayrollTotals> _apexChartGrossEarnings = null!;
        private ApexChart<PayrollTotals> _apexChartBenefits = null!;
        private ApexChart<PayrollTotals> _apexChartDeductions = null!;
        private ApexChart<PayrollTotals> _apexChartTaxes = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The grid opens with a full-width item (xs 12) wrapping ChildContent in an elevated
            // paper, followed by the five chart items.
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(2);
                grid.AddComponentParameter(3, "xs", 12);
                grid.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudPaper>(5);
                    item.AddComponentParameter(6, "Class", "pa-6");
                    item.AddComponentParameter(7, "Elevation", 8);
                    item.AddAttribute(8, "ChildContent", (RenderFragment)(paper => paper.AddContent(9, ChildContent)));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                // The liabilities chart uses every month unfiltered, in Months order, and is twice
                // as wide (md 8) as the others (md 4).
                grid.AddContent(10, ChartItem(8, "Total Liabilities", _optionsLiabilities, MonthlyPayrolls,
                    x => x.Totals.Liability, chart => _apexChartLiabilities = chart));
                grid.AddContent(11, ChartItem(4, "Gross Earnings", _optionsGrossEarnings, Earnings,
                    x => x.Totals.EmployeeGross + x.Totals.ContractorGross, chart => _apexChartGrossEarnings = chart));
                grid.AddContent(12, ChartItem(4, "Benefit Contributions", _optionsBenefits, Benefits,
                    x => x.Totals.CompanyBenefits + x.Totals.EmployeeBenefits, chart => _apexChartBenefits = chart));
                grid.AddContent(13, ChartItem(4, "Deductions", _optionsDeductions, Deductions,
                    x => x.Totals.PostTaxDeductions, chart => _apexChartDeductions = chart));
                grid.AddContent(14, ChartItem(4, "Taxes Payments", _optionsTaxes, Taxes,
                    x => x.Totals.CompanyTaxes + x.Totals.EmployeeTaxes, chart => _apexChartTaxes = chart));
            }));
            builder.CloseComponent();
        }
        /// <summary>
        /// Static, so a fresh fragment is created on each render. The captured items, options and
        /// value selector are fixed for that render. The fixed sequence numbers let Blazor diff
        /// each chart item against the previous render.
        /// </summary>
        private static RenderFragment ChartItem(int md, string title, ApexChartOptions<PayrollTotals> options, IEnumerable<PayrollTotals> items,
            Func<PayrollTotals, decimal?> yValue, Action<ApexChart<PayrollTotals>> setReference) => builder =>
        {
            builder.OpenComponent<MudItem>(0);
            builder.AddComponentParameter(1, "md", md);
            builder.AddComponentParameter(2, "xs", 12);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudPaper>(4);
                item.AddComponentParameter(5, "Class", "pa-2 pb-0");
                item.AddComponentParameter(6, "Elevation", 8);
                // Full height keeps the papers of charts sharing a row the same height.
                item.AddComponentParameter(7, "Height", "100%");
                item.AddAttribute(8, "ChildContent", (RenderFragment)(paper =>
                {
                    paper.OpenComponent<MudText>(9);
                    paper.AddComponentParameter(10, "Class", "mb-2");
                    paper.AddComponentParameter(11, "Typo", Typo.h6);
                    paper.AddComponentParameter(12, "Align", Align.Center);
                    paper.AddAttribute(13, "ChildContent", (RenderFragment)(text => text.AddContent(14, title)));
                    paper.CloseComponent();
                    paper.OpenComponent<ApexChart<PayrollTotals>>(15);
                    paper.AddComponentParameter(16, "Options", options);
                    paper.AddComponentParameter(17, "Height", 350);
                    paper.AddAttribute(18, "ChildContent", (RenderFragment)(chart =>
                    {
                        chart.OpenComponent<ApexPointSeries<PayrollTotals>>(19);
                        chart.AddComponentParameter(20, "Items", items);
                        chart.AddComponentParameter(21, "SeriesType", SeriesType.Bar);
                        // Each bar is labelled with the month string held in the record.
                        chart.AddComponentParameter(22, "XValue", (Func<PayrollTotals, object>)(x => x.Month));
                        chart.AddComponentParameter(23, "YValue", yValue);
                        chart.CloseComponent();
                    }));
                    // Added after the component's attributes and child content. The callback
                    // stores the instance in the matching field so it can be refreshed later.
                    paper.AddComponentReferenceCapture(24, value => setReference((ApexChart<PayrollTotals>)value));
                    paper.CloseComponent();
                }));
                item.CloseComponent();
            }));
            builder.CloseComponent();
        };
        protected override void OnInitialized()
        {
            SetChartOptions(_optionsLiabilities, string.Empty, "Amount (USD)", false);
            SetChartOptions(_optionsGrossEarnings, "Amount (USD)", string.Empty);
            SetChartOptions(_optionsBenefits, "Amount (USD)", string.Empty);
            SetChartOptions(_optionsDeductions, "Amount (USD)", string.Empty);
            SetChartOptions(_optionsTaxes, "Amount (USD)", string.Empty);
        }
        /// <summary>
        /// Runs after every render, not only the first, so new parameter values reach the already
        /// rendered charts. The references exist by then because capture happens during the first
        /// render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await _apexChartLiabilities.UpdateSeriesAsync(true);
            await _apexChartGrossEarnings.UpdateSeriesAsync(true);
            await _apexChartBenefits.UpdateSeriesAsync(true);
            await _apexChartDeductions.UpdateSeriesAsync(true);
            await _apexChartTaxes.UpdateSeriesAsync(true);
        }
        /// <summary>
        /// The vertical argument is passed straight to Horizontal. With the default true, bars are
        /// horizontal, so the amount label goes on the x axis and the y axis title is empty.
        /// Liabilities passes false for upright columns, with the amount title on the y axis
        /// instead.
        /// </summary>
        private void SetChartOptions(ApexChartOptions<PayrollTotals> options, string xAxis, string yAxis, bool vertical = true)
        {
            options.Xaxis = new() { Title = new() { Text = xAxis } };
            // Axis values show no decimal places, and the series name is set to the axis title.
            options.Yaxis = [new() { Title = new() { Text = yAxis }, SeriesName = yAxis, DecimalsInFloat = 0 }];
            options.PlotOptions = new() { Bar = new() { Horizontal = vertical } };
            // The theme follows the current DarkMode value, using the first built-in palette.
            options.Theme = new() { Mode = DarkMode ? Mode.Dark : Mode.Light, Palette = PaletteType.Palette1 };
        }
        /// <summary>
        /// Pairs a month label with the summed totals for that month, and serves as the item type
        /// for every chart.
        /// </summary>
        private record PayrollTotals(string Month, CheckTotals Totals);
    }
}
