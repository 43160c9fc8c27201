/*
 * Shows payroll liabilities for a date range held in the shared payroll report store, with a date
 * range picker and a CSV download. On first load it fetches earning codes and payrolls only when
 * the store holds null for them. Changing the range dispatches it to the store, and closing the
 * picker runs the payroll query again, which reads the range from there. The shown list and the
 * CSV both come from the same filter, which keeps paid or partially paid payrolls of regular or
 * off-cycle type.
 */
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Payroll.PayrollReport;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.EarningCode;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.PayrollReport;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Reports;
using PRIVETEC.Shared.RazorLib.PayrollReport.Components;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Reports;

public class LiabilitiesDisplay : ComponentBase
{
    [Inject]
    private IState<EarningCodeState> EarningCodeState { get; set; } = null!;

    [Inject]
    private EarningCodeQueries EarningCodeQueries { get; set; } = null!;  
    
    [Inject]
    private PayrollReportQueries PayrollReportQueries { get; set; } = null!;
    
    [Inject]
    private IState<PayrollReportState> PayrollReportState { get; set; } = null!;

    [Inject]
    private IDownloaderInterop DownloaderInterop { get; set; } = null!;

    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;
    
    /// <summary>
    /// LoadingData swaps the content for a placeholder during first load; LoadOverlay covers the
    /// existing content during refresh and download.
    /// </summary>
    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }

    /// <summary>
    /// Because is-patterns bind tighter than &amp;&amp;, this keeps payrolls whose status is Paid
    /// or PartiallyPaid and whose type is Regular or OffCycle; for example, a Paid payroll of any
    /// other type is dropped. A null store list gives an empty list, and the filter reruns on every
    /// access.
    /// </summary>
    private List<CheckPayroll> Payrolls => PayrollReportState.Value.Payrolls?
        .Where(x =>
                x.Status is CheckPayrollStatus.Paid or CheckPayrollStatus.PartiallyPaid &&
                x.Type is CheckPayrollType.Regular or CheckPayrollType.OffCycle)
        .ToList() ?? [];

    /// <summary>
    /// Built fresh from the store's Start and End on each get, so the picker always reflects the
    /// store.
    /// </summary>
    private DateRange PayrollDateRange
    {
        get => new(PayrollReportState.Value.Start, PayrollReportState.Value.End);
        // Both ends must have values; a range with a null Start or End makes the Value access
        // throw.
        set => Dispatcher.Dispatch(new UpdatePayrollReportDateRangeAction(value.Start!.Value, value.End!.Value));
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!LoadingData)
        {
            // The filtered payrolls and earning codes go to LiabilitiesContent, which receives the
            // picker and download button as its child content.
            builder.OpenComponent<LiabilitiesContent>(0);
            builder.AddComponentParameter(1, "Payrolls", Payrolls);
            builder.AddComponentParameter(2, "EarningCodes", EarningCodeState.Value.EarningCodes);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.OpenElement(4, "div");
                contentBuilder.AddAttribute(5, "class", "d-flex align-center gap-4");
                contentBuilder.OpenElement(6, "div");
                contentBuilder.AddAttribute(7, "style", "max-width: 400px;");
                contentBuilder.OpenComponent<MudDateRangePicker>(8);
                // Refresh runs on close, not on each change; by then DateRangeChanged has already
                // dispatched the new range to the store.
                contentBuilder.AddComponentParameter(9, "PickerClosed", EventCallback.Factory.Create(this, RefreshData));
                contentBuilder.AddComponentParameter(10, "DateFormat", "MMM dd, yyyy");
                contentBuilder.AddComponentParameter(11, "PickerVariant", PickerVariant.Dialog);
                contentBuilder.AddComponentParameter(12, "Variant", Variant.Outlined);
                contentBuilder.AddComponentParameter(13, "Margin", Margin.Dense);
                contentBuilder.AddComponentParameter(14, "DateRange", PayrollDateRange);
                contentBuilder.AddComponentParameter(15, "DateRangeChanged", EventCallback.Factory.Create<DateRange>(this, value => PayrollDateRange = value));
                contentBuilder.CloseComponent();
                contentBuilder.CloseElement();
                contentBuilder.AddMarkupContent(16, "\n");
                contentBuilder.OpenComponent<MudButton>(17);
                contentBuilder.AddComponentParameter(18, "Variant", Variant.Text);
                contentBuilder.AddComponentParameter(19, "Color", Color.Info);
                contentBuilder.AddComponentParameter(20, "StartIcon", "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M5,20h14v-2H5V20z M19,9h-4V3H9v6H5l7,7L19,9z\"/></g>");
                contentBuilder.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DownloadReport));
                contentBuilder.AddComponentParameter(22, "Disabled", LoadingData);
                contentBuilder.AddAttribute(23, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddMarkupContent(24, "Download Report")));
                contentBuilder.CloseComponent();
                contentBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<LoadingData>(25);
            builder.CloseComponent();
        }

        builder.OpenComponent<LoadingOverlay>(26);
        builder.AddComponentParameter(27, "Loading", LoadOverlay);
        builder.CloseComponent();
    }
    
    protected override async Task OnInitializedAsync()
    {
        // Set before the first await so the first render shows the placeholder; both fetches below
        // run only when the store has no data yet.
        LoadingData = true;
        
        if(EarningCodeState.Value.EarningCodes is null)
        {
            await EarningCodeQueries.GetAll(null, false, true);
        }

        if (PayrollReportState.Value.Payrolls is null)
        {
            await PayrollReportQueries.GetAll(false, true);
        }
        
        LoadingData = false;
    }

    private async Task RefreshData()
    {
        // Rendered before the await so the overlay is visible while the query runs.
        LoadOverlay = true;
        StateHasChanged();
        
        // The same query call is used as on first load, with the same arguments. The new range
        // reaches it only through the store.
        await PayrollReportQueries.GetAll(false, true);

        LoadOverlay = false;
        StateHasChanged();
    }
    
    private async Task DownloadReport()
    {
        // Built from the same filtered list the page shows, before the overlay appears.
        var csvContent = LiabilitiesReport.ToCsvString(Payrolls);
        
        LoadOverlay = true;
        StateHasChanged();
        
        var start = PayrollReportState.Value.Start?.ToString("yyyy-MM-dd");
        var end = PayrollReportState.Value.End?.ToString("yyyy-MM-dd");

        // Dates are compared by calendar day only, so a range that starts and ends on the same day
        // gets a single-date name such as "Liabilities - {start}"; if both ends are null they also
        // compare equal and the name ends after the dash.
        var name = PayrollReportState.Value.Start?.Date != PayrollReportState.Value.End?.Date 
            ? $"Liabilities - {start} - {end}" 
            : $"Liabilities - {start}";
        
        // The overlay stays up until the download call finishes.
        await DownloaderInterop.DownloadFile(csvContent, name, FileExtensionName.CSV);
        
        LoadOverlay = false;
        StateHasChanged();
    }
}
