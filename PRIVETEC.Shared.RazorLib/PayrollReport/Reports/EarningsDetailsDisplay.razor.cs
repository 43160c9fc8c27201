/*
 * A Fluxor-backed Blazor component that shows earnings totals for paid or partially paid regular
 * and off-cycle payrolls and lets the user download them as CSV. On initialization it fills the
 * payroll, earning code and workplace stores, but only the ones that are still null, and shows a
 * loading placeholder until that finishes. The filtered Payrolls list feeds both the summary cards
 * and the exports. Each export builds its CSV from that list plus the workplaces and earning codes
 * in state, then shows an overlay until the browser download call returns. The render tree is
 * built by hand with fixed sequence numbers.
 */
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.EarningCode;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.PayrollReport;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Reports;
using PRIVETEC.Shared.RazorLib.PayrollReport.DataGrids;
using PRIVETEC.Shared.RazorLib.Shared.Analytics;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using LoadingDataComponent = PRIVETEC.Shared.RazorLib.Shared.Components.LoadingData;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Reports;

public class EarningsDetailsDisplay : FluxorComponent
{
    [Inject] public IDownloaderInterop DownloaderInterop { get; set; } = null!;
    [Inject] public PayrollReportQueries PayrollReportQueries { get; set; } = null!;
    [Inject] public EarningCodeQueries EarningCodeQueries { get; set; } = null!;
    [Inject] public WorkplaceQueries WorkplaceQueries { get; set; } = null!;
    [Inject] public IState<PayrollReportState> PayrollReportState { get; set; } = null!;
	[Inject] public IState<EarningCodeState> EarningCodeState { get; set; } = null!;
	[Inject] public IState<WorkplaceState> WorkplaceState { get; set; } = null!;

    private bool LoadingData { get; set; }
    
    private bool LoadOverlay { get; set; }
    
    /// <summary>
    /// Recomputed on every access from current state. A null payroll list gives an empty list, so
    /// the totals below come out as zero.
    /// </summary>
    private List<CheckPayroll> Payrolls => 
        PayrollReportState.Value.Payrolls?
        .Where(x => (x.Status == CheckPayrollStatus.Paid || x.Status == CheckPayrollStatus.PartiallyPaid)
            && (x.Type == CheckPayrollType.Regular || x.Type == CheckPayrollType.OffCycle)).ToList() 
        ?? [];
    
    /// <summary>
    /// Sums the Liability totals of the filtered payrolls and formats them with the current
    /// culture's currency format. An empty list formats as zero.
    /// </summary>
    private string TotalLiabilities => 
        Payrolls?.Sum(x => x.Totals.Liability).ToString("C") 
        ?? 0.ToString("C");

        
    /// <summary>
    /// Same pattern as TotalLiabilities, applied to company taxes and, below, to employee and
    /// contractor gross.
    /// </summary>
    private string CompanyTaxes => 
        Payrolls?.Sum(x => x.Totals.CompanyTaxes).ToString("C") 
        ?? 0.ToString("C");
    
    private string EmployeeGross =>
        Payrolls?.Sum(x => x.Totals.EmployeeGross).ToString("C")
        ?? 0.ToString("C");
    
    private string ContractorGross => 
        Payrolls?.Sum(x => x.Totals.ContractorGross).ToString("C") ?? 
        0.ToString("C");
    
    protected override async Task OnInitializedAsync()
    {
        // Blazor renders once while this await is pending, so the placeholder set up by LoadData
        // is what the user sees until all three stores are loaded.
        await LoadData();

        await base.OnInitializedAsync();
    }
    
    /// <summary>
    /// Each query runs only when its store is still null, so an already loaded store, even an empty
    /// list, is reused. The queries run one after another.
    /// </summary>
    private async Task LoadData()
    {
        LoadingData = true;

        if (PayrollReportState.Value.Payrolls == null)
            await PayrollReportQueries.GetAll(updateState: true);
		
        if (EarningCodeState.Value.EarningCodes == null)
            await EarningCodeQueries.GetAll(businessPId: null, updateState: true);

		if (WorkplaceState.Value.Workplaces == null)
			await WorkplaceQueries.GetAll(updateState: true);

        LoadingData = false;
    }

    public async Task DownloadPayrollsReport()
    {
	    // The null-forgiving reads rely on LoadData having filled both stores. The grid that calls
	    // this method is rendered only after loading finishes.
	    List<WorkplaceDto> workplaces = WorkplaceState.Value.Workplaces!;
		List<EarningCodeDto> earningCodes = EarningCodeState.Value.EarningCodes!;

	    // The CSV uses the same filtered payrolls as the summary cards.
	    string csvData = PayrollEarningsReport.ToCsvString(payrolls: Payrolls, workplaces: workplaces, earningCodes: earningCodes);
	    
		LoadOverlay = true;
		// Forces a render so the overlay is visible while the download is awaited.
		StateHasChanged();
		string startStr = PayrollReportState.Value.Start?.ToString("yyyy-MM-dd") ?? "";
		string endStr = PayrollReportState.Value.End?.ToString("yyyy-MM-dd") ?? "";

		// Both dates appear in the name when Start and End fall on different days; otherwise only
		// the start date appears. If both are null they compare equal, and the name ends with an
		// empty date string.
		string fileName = PayrollReportState.Value.Start?.Date != PayrollReportState.Value.End?.Date
			? $"Earnings Details - {startStr} - {endStr}"
			: $"Earnings Details - {startStr}";

		await DownloaderInterop.DownloadFile(csvData, fileName, FileExtensionName.CSV);
		LoadOverlay = false;
		StateHasChanged();
    }

    public async Task DownloadPayrollReport(CheckPayroll payroll)
    {
        // A null payroll exports nothing and shows no overlay.
        if (payroll == null)
            return;

        
        List<WorkplaceDto> workplaces = WorkplaceState.Value.Workplaces!;
        List<EarningCodeDto> earningCodes = EarningCodeState.Value.EarningCodes!;

        // The single payroll is wrapped in a one-item list. It is not checked against the status
        // and type filter, so whatever the grid passes is exported.
        string csvData = PayrollEarningsReport.ToCsvString(payrolls: [payroll], workplaces: workplaces, earningCodes: earningCodes);

        LoadOverlay = true;
        StateHasChanged();
        // A null Payday concatenates as empty, leaving the name ending in "- ".
        string fileName = "Earnings Details - " + payroll.Payday?.ToString("yyyy-MM-dd");

        await DownloaderInterop.DownloadFile(csvData, fileName, FileExtensionName.CSV);
        LoadOverlay = false;
        StateHasChanged();
    }

    /// <summary>
    /// Sequence numbers are fixed constants so Blazor's diffing can match frames between renders.
    /// Each data card receives its own number from 2 to 5.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!LoadingData)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
            {
                AddDataCard(grid, 2, "Total Liabilities", TotalLiabilities);
                AddDataCard(grid, 3, "Company Taxes", CompanyTaxes);
                AddDataCard(grid, 4, "Employee Gross", EmployeeGross);
                AddDataCard(grid, 5, "Contractor Gross", ContractorGross);

                grid.OpenComponent<MudItem>(6);
                grid.AddComponentParameter(7, "xs", 12);
                grid.AddAttribute(8, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudPaper>(9);
                    item.AddComponentParameter(10, "Elevation", 8);
                    item.AddAttribute(11, "ChildContent", (RenderFragment)(paper =>
                    {
                        paper.OpenComponent<PayrollsDataGrid>(12);
                        // The grid gets both download methods as callbacks: one for a single
                        // payroll and one for the whole filtered set.
                        paper.AddComponentParameter(13, "DownloadPayrollReport", new Func<CheckPayroll, Task>(DownloadPayrollReport));
                        paper.AddComponentParameter(14, "DownloadReport", new Func<Task>(DownloadPayrollsReport));
                        paper.CloseComponent();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<LoadingDataComponent>(15);
            builder.CloseComponent();
        }

        // The overlay is added in both branches, after either the grid or the placeholder.
        builder.OpenComponent<LoadingOverlay>(16);
        builder.AddComponentParameter(17, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private static void AddDataCard(RenderTreeBuilder builder, int sequence, string title, string data)
    {
        // The region gives each card its own sequence space, so the inner numbers 0 to 7 can
        // repeat for every card without clashing with the caller's numbers.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "md", 3);
        builder.AddComponentParameter(2, "sm", 6);
        builder.AddComponentParameter(3, "xs", 12);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<DataCard>(5);
            item.AddComponentParameter(6, "Title", title);
            item.AddComponentParameter(7, "Data", data);
            item.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
