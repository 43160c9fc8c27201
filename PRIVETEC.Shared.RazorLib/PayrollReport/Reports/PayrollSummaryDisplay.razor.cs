/*
 * Renders a payroll summary page with four currency total cards, a payrolls data grid, a summary
 * section and a loading overlay. On initialization it loads payrolls and earning codes through the
 * query services, but only when the Fluxor state does not yet hold them, and shows a loading
 * indicator meanwhile. The totals and the full CSV download read the same filtered Payrolls list.
 * The grid receives two download callbacks. Each callback builds a CSV with PayrollSummaryReport,
 * shows the overlay, hands the file to the downloader interop, then hides the overlay.
 */
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.EarningCode;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.PayrollReport;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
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
using LoadingDataIndicator = PRIVETEC.Shared.RazorLib.Shared.Components.LoadingData;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Reports;

public class PayrollSummaryDisplay : FluxorComponent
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

    #region Properties 

    /// <summary>
    /// Drives BuildRenderTree: while true, the loading indicator takes the place of the grid and
    /// cards.
    /// </summary>
    private bool LoadingData { get; set; } = false;
    /// <summary>
    /// Passed to LoadingOverlay as its Loading parameter; it is raised only around file downloads.
    /// </summary>
    private bool LoadOverlay { get; set; } = false;

    private List<CheckPayroll> Payrolls
    {
        // Keeps payrolls whose status is Paid or PartiallyPaid and whose type is Regular or
        // Adjustment. A null state list yields an empty list, and the filter runs again on every
        // read.
        get => PayrollReportState.Value.Payrolls?
            .Where(x => x.Status is CheckPayrollStatus.Paid or CheckPayrollStatus.PartiallyPaid
                        && x.Type is CheckPayrollType.Regular or CheckPayrollType.Adjustment)
            .ToList() ?? [];
    }
    private string TotalLiabilities
    {
        // Sums the filtered list and formats it with the current culture's currency format, so an
        // empty list shows zero in that format.
        get => Payrolls?.Sum(x => x.Totals.Liability).ToString("C") ?? 0.ToString("C");
    }
    private string CompanyTaxes
    {
        get => Payrolls?.Sum(x => x.Totals.CompanyTaxes).ToString("C") ?? 0.ToString("C");
    }
    private string EmployeeGross
    {
        get => Payrolls?.Sum(x => x.Totals.EmployeeGross).ToString("C") ?? 0.ToString("C");
    }
    private string ContractorGross
    {
        get => Payrolls?.Sum(x => x.Totals.ContractorGross).ToString("C") ?? 0.ToString("C");
    }

    #endregion

    #region LifeCycle Methods

    protected override async Task OnInitializedAsync()
    {
        await LoadData();
        await base.OnInitializedAsync();
    }

    #endregion

    #region Methods

    private async Task LoadData()
    {
        // Set before the first await, so the first render already shows the loading indicator
        // instead of empty totals.
        LoadingData = true;

        // A null list means the state was never loaded; an empty list counts as loaded and is not
        // fetched again.
        if (PayrollReportState.Value.Payrolls is null)
            await PayrollReportQueries.GetAll(false, true);

        if (EarningCodeState.Value.EarningCodes is null)
            await EarningCodeQueries.GetAll(null, false, true);

        LoadingData = false;
    }

    private async Task DownloadPayrollsReport()
    {
        var earningCodes = EarningCodeState.Value.EarningCodes;
        // The CSV is built before the overlay shows, from the same filtered payrolls that feed the
        // cards.
        var reportContents = PayrollSummaryReport.ToCsvString(Payrolls, earningCodes);

        LoadOverlay = true;
        // Forces a render so the overlay is visible while the download is awaited.
        StateHasChanged();

        var start = PayrollReportState.Value.Start?.ToString("yyyy-MM-dd");
        var end = PayrollReportState.Value.End?.ToString("yyyy-MM-dd");
        var startDate = PayrollReportState.Value.Start?.Date;
        var endDate = PayrollReportState.Value.End?.Date;
        // Only the date parts are compared, so a range inside one day, or one whose ends are both
        // null, gets the single-date name.
        var reportName = startDate != endDate
            ? $"Payroll Summary - {start} - {end}"
            : $"Payroll Summary - {start}";

        await DownloaderInterop.DownloadFile(reportContents, reportName, FileExtensionName.CSV);

        LoadOverlay = false;
        StateHasChanged();
    }

    private async Task DownloadPayrollReport(CheckPayroll? payroll)
    {
        // The grid may pass no payroll, in which case nothing is downloaded and the overlay is
        // never shown.
        if (payroll is null)
            return;

        var earningCodes = EarningCodeState.Value.EarningCodes;
        // Wraps the single payroll in a collection so one CSV builder serves both the per-row and
        // the full download.
        var reportContents = PayrollSummaryReport.ToCsvString([payroll], earningCodes);

        LoadOverlay = true;
        StateHasChanged();

        // A null Payday leaves the file name ending right after the dash.
        var date = $"Payroll Summary - {payroll.Payday?.ToString("yyyy-MM-dd")}";

        await DownloaderInterop.DownloadFile(reportContents, date, FileExtensionName.CSV);

        LoadOverlay = false;
        StateHasChanged();
    }

    #endregion

    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!LoadingData)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
            {
                grid.AddContent(0, SummaryCard("Total Liabilities", TotalLiabilities));
                grid.AddContent(1, SummaryCard("Company Taxes", CompanyTaxes));
                grid.AddContent(2, SummaryCard("Employee Gross", EmployeeGross));
                grid.AddContent(3, SummaryCard("Contractor Gross", ContractorGross));
                grid.AddContent(4, PaperItem(content =>
                {
                    content.OpenComponent<PayrollsDataGrid>(0);
                    // The per-row callback downloads one payroll, while DownloadReport exports
                    // every filtered payroll.
                    content.AddComponentParameter(1, "DownloadPayrollReport", new Func<CheckPayroll, Task>(DownloadPayrollReport));
                    content.AddComponentParameter(2, "DownloadReport", new Func<Task>(DownloadPayrollsReport));
                    content.CloseComponent();
                }));
                grid.AddContent(5, PaperItem(content =>
                {
                    content.OpenComponent<PayrollSummaryContent>(0);
                    content.CloseComponent();
                }));
            }));
            builder.CloseComponent();
        }
        else
        {
            // Uses a different sequence number from the grid branch, so the renderer treats the
            // two branches as distinct frames.
            builder.OpenComponent<LoadingDataIndicator>(2);
            builder.CloseComponent();
        }

        // Rendered after either branch, so the overlay exists both while loading and after
        // loading.
        builder.OpenComponent<LoadingOverlay>(3);
        builder.AddComponentParameter(4, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private static RenderFragment SummaryCard(string title, string data) => builder =>
    {
        builder.OpenComponent<MudItem>(0);
        // On MudBlazor's 12-column grid these spans give four cards per row on medium screens, two
        // on small screens and one on extra-small screens.
        builder.AddComponentParameter(1, "md", 3);
        builder.AddComponentParameter(2, "sm", 6);
        builder.AddComponentParameter(3, "xs", 12);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<DataCard>(0);
            item.AddComponentParameter(1, "Title", title);
            item.AddComponentParameter(2, "Data", data);
            item.CloseComponent();
        }));
        builder.CloseComponent();
    };

    private static RenderFragment PaperItem(RenderFragment content) => builder =>
    {
        builder.OpenComponent<MudItem>(0);
        // Spans all twelve columns at every breakpoint, so each paper section takes a full row
        // under the cards.
        builder.AddComponentParameter(1, "xs", 12);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(0);
            item.AddComponentParameter(1, "Elevation", 8);
            item.AddAttribute(2, "ChildContent", content);
            item.CloseComponent();
        }));
        builder.CloseComponent();
    };

    #endregion
}
