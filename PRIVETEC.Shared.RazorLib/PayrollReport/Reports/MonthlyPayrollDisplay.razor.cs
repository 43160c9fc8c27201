/*
 * Shows a monthly payroll report built from payrolls held in a shared Fluxor store, with two month
 * pickers and a CSV download. On first initialization it fetches payrolls for the stored month
 * range, but only when none are cached. After that, closing either picker refetches through
 * RefreshData. The pickers write the chosen month straight into MonthlyPayrollsState, and
 * GetPayrolls, Months and the download filename all read it back from there, so the store is the
 * single holder of the range. The filtered Payrolls list feeds both the rendered content and the
 * CSV.
 */
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Payroll.PayrollReport;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.PayrollReports.MonthlyPayrollReportCase;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Reports;
using PRIVETEC.Shared.RazorLib.PayrollReport.Components;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.Requests.Payroll;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Reports;

public class MonthlyPayrollDisplay : ComponentBase
{
    [Inject]
    private IPayrollReportService PayrollReportService { get; set; } = null!;

    [Inject]
    private IState<MonthlyPayrollsState> MonthlyPayrollsState { get; set; } = null!;

    [Inject]
    private IState<BusinessState> BusinessState { get; set; } = null!;

    [Inject]
    private IDownloaderInterop DownloaderInterop { get; set; } = null!;

    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }

    /// <summary>
    /// Keeps payrolls whose status is Paid and whose type is Regular or OffCycle, and recomputes
    /// the list on every read. A null store list gives an empty list, so the content and the CSV
    /// never receive null.
    /// </summary>
    private List<CheckPayroll> Payrolls => MonthlyPayrollsState.Value.Payrolls?.Where(x => x.Status is CheckPayrollStatus.Paid or CheckPayrollStatus.Paid && x.Type is CheckPayrollType.Regular or CheckPayrollType.OffCycle).ToList() ?? [];

    /// <summary>
    /// Both StartingMonth and EndingMonth must be set before this is read, because .Value on a null
    /// DateTime? throws InvalidOperationException. Rendering reads it whenever data is not loading.
    /// </summary>
    private List<DateTime> Months => MonthlyPayrollsState.Value.StartingMonth!.Value.MonthsRange(MonthlyPayrollsState.Value.EndingMonth!.Value);

    /// <summary>
    /// Sequence numbers are literal constants tied to each call site so the renderer can diff
    /// frames between renders. Keep them unique and unchanged when editing, and use new numbers for
    /// new calls.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!LoadingData)
        {
            builder.OpenComponent<MonthlyPayrollContent>(0);
            builder.AddComponentParameter(1, "Payrolls", Payrolls);
            builder.AddComponentParameter(2, "Months", Months);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(4, "div");
                content.AddAttribute(5, "class", "d-flex align-center gap-4");

                content.OpenElement(6, "div");
                content.OpenComponent<MudDatePicker>(7);
                content.AddComponentParameter(8, "Label", "Starting Month");
                content.AddComponentParameter(9, "PickerClosed", EventCallback.Factory.Create(this, RefreshData));
                // Caps the starting picker at one day before the ending month begins, so the
                // starting month can only fall in an earlier month. With no ending month there is
                // no cap.
                content.AddComponentParameter(10, "MaxDate", MonthlyPayrollsState.Value.EndingMonth?.ToStartOfMonth().AddDays(-1));
                content.AddComponentParameter(11, "DateFormat", "MMM yyyy");
                content.AddComponentParameter(12, "PickerVariant", PickerVariant.Dialog);
                content.AddComponentParameter(13, "Variant", Variant.Outlined);
                content.AddComponentParameter(14, "Margin", Margin.Dense);
                content.AddComponentParameter(15, "OpenTo", OpenTo.Month);
                // FixDay 1 pins each picked date to the first of the month, which lets
                // DownloadReport compare the two months by date.
                content.AddComponentParameter(16, "FixDay", (int?)1);
                content.AddComponentParameter(17, "Date", MonthlyPayrollsState.Value.StartingMonth);
                content.AddComponentParameter(18, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, value =>
                {
                    // Writes into the shared state object itself. RefreshData, which runs when the
                    // picker closes, then reads this value in GetPayrolls.
                    MonthlyPayrollsState.Value.StartingMonth = value;
                }));
                content.CloseComponent();
                content.CloseElement();

                content.OpenElement(20, "div");
                content.OpenComponent<MudDatePicker>(21);
                content.AddComponentParameter(22, "Label", "Ending Month");
                content.AddComponentParameter(23, "PickerClosed", EventCallback.Factory.Create(this, RefreshData));
                // Floors the ending picker at the day after the starting month ends, which keeps
                // the ending month later than the starting one.
                content.AddComponentParameter(24, "MinDate", MonthlyPayrollsState.Value.StartingMonth?.ToEndOfMonth().AddDays(1));
                content.AddComponentParameter(25, "DateFormat", "MMM yyyy");
                content.AddComponentParameter(26, "PickerVariant", PickerVariant.Dialog);
                content.AddComponentParameter(27, "Variant", Variant.Outlined);
                content.AddComponentParameter(28, "Margin", Margin.Dense);
                content.AddComponentParameter(29, "OpenTo", OpenTo.Month);
                content.AddComponentParameter(30, "FixDay", (int?)1);
                content.AddComponentParameter(31, "Date", MonthlyPayrollsState.Value.EndingMonth);
                content.AddComponentParameter(32, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, value =>
                {
                    MonthlyPayrollsState.Value.EndingMonth = value;
                }));
                content.CloseComponent();
                content.CloseElement();

                content.OpenComponent<MudButton>(34);
                content.AddComponentParameter(35, "Variant", Variant.Text);
                content.AddComponentParameter(36, "Color", Color.Info);
                content.AddComponentParameter(37, "StartIcon", "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M5,20h14v-2H5V20z M19,9h-4V3H9v6H5l7,7L19,9z\"/></g>");
                content.AddComponentParameter(38, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DownloadReport));
                content.AddComponentParameter(39, "Disabled", LoadingData);
                content.AddAttribute(40, "ChildContent", (RenderFragment)(buttonContent =>
                {
                    buttonContent.AddContent(41, "Download Report");
                }));
                content.CloseComponent();

                content.CloseElement();
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<LoadingData>(42);
            builder.CloseComponent();
        }

        builder.OpenComponent<LoadingOverlay>(43);
        builder.AddComponentParameter(44, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        // Payrolls already in the store are reused, so returning to the page skips the request. A
        // null list, including one left by a response without data, triggers a fetch.
        if (MonthlyPayrollsState.Value.Payrolls is not null)
        {
            return;
        }

        // Blazor renders after the first await, so this flag shows the LoadingData placeholder
        // instead of the report while the fetch runs.
        LoadingData = true;

        await GetPayrolls();

        LoadingData = false;
    }

    private async Task RefreshData()
    {
        // Unlike the initial load, the overlay covers the existing report and pickers during the
        // request instead of replacing them. The explicit render below makes it appear before the
        // await.
        LoadOverlay = true;

        StateHasChanged();

        await GetPayrolls();

        LoadOverlay = false;

        StateHasChanged();
    }

    private async Task GetPayrolls()
    {
        // Widens the range to whole months, from the start of the starting month through the end
        // of the ending month. A null month leaves that bound unset in the request.
        DateTime? payDayAfter = MonthlyPayrollsState.Value.StartingMonth?.ToStartOfMonth();
        DateTime? payDayBefore = MonthlyPayrollsState.Value.EndingMonth?.ToEndOfMonth();

        // CompanyId comes from the selected business and is null when no business is selected.
        var request = new GetAllPayrollRequest
            {
                CompanyId = BusinessState.Value.SelectedBusiness?.CheckCompanyId,
                PaydayAfter = payDayAfter?.ToStartOfMonth(),
                PaydayBefore = payDayBefore?.ToEndOfMonth(),
            };

        HttpResult<List<CheckPayroll>> response = await PayrollReportService.Payrolls(request);

        // Data is stored as is, so a response with null Data leaves Payrolls null and the next
        // initialization fetches again.
        MonthlyPayrollsState.Value.Payrolls = response.Data;
    }

    private async Task DownloadReport()
    {

        LoadOverlay = true;

        StateHasChanged();

        // The CSV is built from the same filtered list the page displays.
        var reportString = MonthlyPayrollReport.ToCsvString(Payrolls);

        string? startingDate = MonthlyPayrollsState.Value.StartingMonth?.ToString("MMMM, yyyy");
        string? endingDate = MonthlyPayrollsState.Value.EndingMonth?.ToString("MMMM, yyyy");

        // Two different months give "Monthly Payroll - <start> - <end>", each formatted as the
        // full month name, a comma and the year. Equal dates, or both months null, give only the
        // start part.
        string filename = MonthlyPayrollsState.Value.StartingMonth?.Date != MonthlyPayrollsState.Value.EndingMonth?.Date
                              ? $"Monthly Payroll - {startingDate} - {endingDate}"
                              : $"Monthly Payroll - {startingDate}";

        // The overlay stays up until the download interop call returns.
        await DownloaderInterop.DownloadFile(reportString, filename, FileExtensionName.CSV);

        LoadOverlay = false;

        StateHasChanged();
    }
}
