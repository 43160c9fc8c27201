/*
 * Razor component that shows a payroll summary: it loads payrolls and earning codes into Fluxor
 * state when they are missing, then keeps only paid or partially paid Regular or Adjustment
 * payrolls. Their totals feed four currency cards, above a payroll data grid and a details panel.
 * Both download commands build a CSV from the filtered payrolls (or a single one) plus the earning
 * codes, show an overlay while the browser download runs, then hide it. The render tree is built
 * by hand, and the helper methods place their frames at fixed offsets from a base sequence number.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.EarningCode;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.PayrollReport;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Reports;
using PRIVETEC.Shared.RazorLib.PayrollReport.Components;
using PRIVETEC.Shared.RazorLib.PayrollReport.DataGrids;
using PRIVETEC.Shared.RazorLib.Shared.Analytics;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using LoadingDataView = PRIVETEC.Shared.RazorLib.Shared.Components.LoadingData;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Reports;

public class PayrollDetailsDisplay : FluxorComponent
{
    #region Injections

    [Inject]
    public IDownloaderInterop DownloaderInterop { get; set; } = null!;

    [Inject]
    public PayrollReportQueries PayrollReportQueries { get; set; } = null!;

    [Inject]
    public EarningCodeQueries EarningCodeQueries { get; set; } = null!;

    [Inject]
    public IState<PayrollReportState> PayrollReportState { get; set; } = null!;

    [Inject]
    public IState<EarningCodeState> EarningCodeState { get; set; } = null!;

    #endregion

    #region Parameters
    #endregion

    #region States

    private bool LoadingData { get; set; } = false;
    private bool LoadOverlay { get; set; } = false;

    /// <summary>
    /// Recomputed on every access. A payroll is kept only if its status is Paid or PartiallyPaid
    /// and its type is Regular or Adjustment. A null list in state gives an empty list, so each sum
    /// below comes out as zero.
    /// </summary>
    private List<CheckPayroll> Payrolls => PayrollReportState.Value.Payrolls?
        .Where(x => (x.Status == CheckPayrollStatus.Paid || x.Status  == CheckPayrollStatus.PartiallyPaid) 
                    && x.Type is CheckPayrollType.Regular or CheckPayrollType.Adjustment)
        .ToList() ?? [];
    /// <summary>
    /// Sums over the filtered list and formats with "C" in the current culture; for example,
    /// liabilities of 100 and 250.5 show as "$350.50" under en-US.
    /// </summary>
    private string TotalLiabilities => Payrolls?.Sum(x => x.Totals.Liability).ToString("C") ?? 0.ToString("C");
    private string CompanyTaxes => Payrolls?.Sum(x => x.Totals.CompanyTaxes).ToString("C") ?? 0.ToString("C");
    private string EmployeeGross => Payrolls?.Sum(x => x.Totals.EmployeeGross).ToString("C") ?? 0.ToString("C");
    private string ContractorGross => Payrolls?.Sum(x => x.Totals.ContractorGross).ToString("C") ?? 0.ToString("C");

    #endregion

    /// <summary>
    /// The data load is awaited before the base initialization runs.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await LoadData();
        await base.OnInitializedAsync();
    }

    private async Task LoadData()
    {
        LoadingData = true;
        // Queries run only when the state list is null, so an empty list counts as loaded and is
        // not fetched again.
        if (PayrollReportState.Value.Payrolls == null) await PayrollReportQueries.GetAll();
        if (EarningCodeState.Value.EarningCodes == null) await EarningCodeQueries.GetAll();
        LoadingData = false;
    }

    #region Commands

    private async Task DownloadPayrollsReport()
    {
        var earningCodes = EarningCodeState.Value.EarningCodes;
        // The CSV is built before the overlay appears, so the overlay covers only the download
        // itself.
        var content = PayrollDetailsReport.ToCsvString(Payrolls, earningCodes);

        LoadOverlay = true;
        // Forces a render so the overlay is visible before the await yields.
        StateHasChanged();

        var start = PayrollReportState.Value.Start;
        var end = PayrollReportState.Value.End;
        var rangeStart = start?.ToString("yyyy-MM-dd");
        var rangeEnd = end?.ToString("yyyy-MM-dd");

        // Two different days give both dates in the name, and the same day gives one. When both
        // ends are null, the dates compare equal and the name ends after "Payroll Details - ".
        var filename = start?.Date != end?.Date
            ? $"Payroll Details - {rangeStart} - {rangeEnd}"
            : $"Payroll Details - {rangeStart}";

        await DownloaderInterop
            .DownloadFile(content, $"{filename}", FileExtensionName.CSV);
        LoadOverlay = false;
        StateHasChanged();
    }

    private async Task DownloadPayrollReport(CheckPayroll payroll)
    {
        // A null row is ignored and nothing is downloaded.
        if (payroll is null) return;
        var earningCodes = EarningCodeState.Value.EarningCodes;
        var content = PayrollDetailsReport.ToCsvString([payroll], earningCodes);

        LoadOverlay = true;
        StateHasChanged();
        // The file name uses the payroll's payday, so a null payday leaves only the prefix.
        await DownloaderInterop
            .DownloadFile(content, $"Payroll Details - {payroll.Payday?.ToString("yyyy-MM-dd")}", FileExtensionName.CSV);
        LoadOverlay = false;
        StateHasChanged();
    }

    #endregion

    #region Rendering

    /// <summary>
    /// The grid and the loading view exclude each other, but the overlay is always rendered after
    /// them and only its Loading flag changes.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!LoadingData)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
            {
                // Base sequences are spaced by 9 because RenderDataCard uses offsets 0 to 7. The
                // paper items start at 38 and 48, and their inner components use 44 and 54, just
                // past RenderPaperItem's offsets 0 to 5. This keeps every sequence number a
                // distinct constant for diffing.
                RenderDataCard(grid, 2, "Total Liabilities", TotalLiabilities);
                RenderDataCard(grid, 11, "Company Taxes", CompanyTaxes);
                RenderDataCard(grid, 20, "Employee Gross", EmployeeGross);
                RenderDataCard(grid, 29, "Contractor Gross", ContractorGross);

                RenderPaperItem(grid, 38, paper =>
                {
                    paper.OpenComponent<PayrollsDataGrid>(44);
                    // The grid receives both commands, one for a single row and one for the whole
                    // filtered list.
                    paper.AddComponentParameter(45, "DownloadPayrollReport", new Func<CheckPayroll, Task>(DownloadPayrollReport));
                    paper.AddComponentParameter(46, "DownloadReport", new Func<Task>(DownloadPayrollsReport));
                    paper.CloseComponent();
                });

                RenderPaperItem(grid, 48, paper =>
                {
                    paper.OpenComponent<PayrollDetailsContent>(54);
                    paper.CloseComponent();
                });
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<LoadingDataView>(55);
            builder.CloseComponent();
        }

        builder.OpenComponent<LoadingOverlay>(56);
        builder.AddComponentParameter(57, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private static void RenderDataCard(RenderTreeBuilder builder, int sequence, string title, string data)
    {
        builder.OpenComponent<MudItem>(sequence);
        // Takes 3 of 12 columns on md (four cards per row), 6 on sm and the full width on xs.
        builder.AddComponentParameter(sequence + 1, "md", 3);
        builder.AddComponentParameter(sequence + 2, "sm", 6);
        builder.AddComponentParameter(sequence + 3, "xs", 12);
        builder.AddAttribute(sequence + 4, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<DataCard>(sequence + 5);
            item.AddComponentParameter(sequence + 6, "Title", title);
            item.AddComponentParameter(sequence + 7, "Data", data);
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private static void RenderPaperItem(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        builder.OpenComponent<MudItem>(sequence);
        builder.AddComponentParameter(sequence + 1, "xs", 12);
        builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(sequence + 3);
            item.AddComponentParameter(sequence + 4, "Elevation", 8);
            // The caller's fragment becomes the paper's child, so the caller picks sequence
            // numbers that do not clash with these offsets.
            item.AddAttribute(sequence + 5, "ChildContent", content);
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }

    #endregion
}
