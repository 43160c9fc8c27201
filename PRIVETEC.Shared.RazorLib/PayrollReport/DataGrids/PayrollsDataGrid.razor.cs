/*
 * Blazor grid component that lists payrolls from a Fluxor payroll report state, showing only paid
 * or void payrolls of regular or adjustment type, with a text search. On first initialization it
 * loads data through the report queries, but only if the state holds no payrolls yet. The date
 * range picker reads from state and writes back by dispatching an update action, so it keeps no
 * local copy.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.PayrollReport;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Utilities.Chips;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.DataGrids;

public partial class PayrollsDataGrid : FluxorComponent
{
    private string _searchString = "";

    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;
    [Inject]
    public PayrollReportQueries PayrollReportQueries { get; set; } = null!;
    [Inject]
    public IState<PayrollReportState> PayrollReportState { get; set; } = null!;

    [Parameter, EditorRequired]
    public Func<Task> DownloadReport { get; set; } = null!;
    [Parameter, EditorRequired]
    public Func<CheckPayroll, Task> DownloadPayrollReport { get; set; } = null!;

    private DateRange PayrollDateRange
    {
        get
        {
            return new DateRange(PayrollReportState.Value.Start, PayrollReportState.Value.End);
        }
        set
        {
            // Both ends must be set, because the nullable start and end dates are read with
            // .Value.
            Dispatcher.Dispatch(new UpdatePayrollReportDateRangeAction(value.Start.Value, value.End.Value));
        }
    }

    /// <summary>
    /// A null payroll list becomes an empty list. A payroll with a null type matches neither listed
    /// type and is left out.
    /// </summary>
    private List<CheckPayroll> Payrolls => PayrollReportState.Value.Payrolls?
        .Where(x =>
            new[] { CheckPayrollStatus.Paid, CheckPayrollStatus.Void }
            .Contains(x.Status) &&
            new CheckPayrollType?[] { CheckPayrollType.Regular, CheckPayrollType.Adjustment }
            .Contains(x.Type)
            ).ToList()
        ?? new List<CheckPayroll>();
    private bool LoadingData { get; set; }

    protected override async Task OnInitializedAsync()
    {
        if (PayrollReportState.Value.Payrolls == null)
        {
            await RefreshData();
        }

        await base.OnInitializedAsync();
    }

    private async Task RefreshData()
    {
        // The flag is set around the awaited query, so the grid can show loading while it runs.
        LoadingData = true;

        await PayrollReportQueries.GetAll(false, true);

        LoadingData = false;
    }

    /// <summary>
    /// A payroll passes on an empty search, or if its status description or Id starts with the
    /// text, or if its payday, formatted with weekday, month, day and year, contains the text,
    /// ignoring case.
    /// </summary>
    private bool FilterFunc(CheckPayroll payroll)
    {
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;

        if (payroll.Status.Description().StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;

        if (payroll.Payday?.ToString("dddd, MMM dd, yyyy").Contains(_searchString, StringComparison.OrdinalIgnoreCase) ?? false)
            return true;

        if (payroll.Id.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;

        return false;
    }
}
