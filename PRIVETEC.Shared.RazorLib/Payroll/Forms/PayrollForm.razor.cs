/*
 * Blazor form that edits a payroll request object owned by the parent component, which also
 * supplies the pay schedule list and the callbacks that fetch schedules and paydays. On each
 * parameter update it asks the parent to fetch schedules if none were given, and for regular
 * payrolls restores the selected schedule and payday from the request. Selection handlers write
 * the user's choices back into the request, and choosing a schedule reloads that schedule's
 * paydays. Dates are held as DateOnly in the request and converted to DateTime for the pickers.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.PaySchedule;
using PRIVETEC.Shared.Search;
using PRIVETEC.Shared.Utilities;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Payroll.Forms;

public partial class PayrollForm : ComponentBase
{
    [Parameter, EditorRequired]
    public IPayrollRequest PayrollRequest { get; set; } = null!;

    [Parameter, EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; } = null!;

    [Parameter, EditorRequired]
    public string ButtonText { get; set; } = null!;

    /// <summary>
    /// Pay schedules of the company
    /// </summary>
    [Parameter, EditorRequired]
    public List<PayScheduleDto>? PaySchedules { get; set; } = null!;

    /// <summary>
    /// Method to fetch pay schedules
    /// </summary>
    [Parameter, EditorRequired]
    public Func<Task<HttpResult<List<PayScheduleDto>>>> FetchPaySchedules { get; set; } = null!;

    /// <summary>
    /// Method to fetch paydays
    /// </summary>
    [Parameter, EditorRequired]
    public Func<Guid, Task<HttpResult<List<CheckPayday>>>> FetchPaydays { get; set; } = null!;

    [Parameter, EditorRequired]
    public IEnumerable<CheckProcessingPeriod> AllowedProcessingPeriods { get; set; } = null!;

    [Parameter, EditorRequired]
    public CheckProcessingPeriod? DefaultProcessingPeriod { get; set; }

    /// <summary>
    /// Bound selection that PayScheduleSelected copies into the request; its Paydays list is what
    /// the payday picker shows and what RefreshPaydays replaces.
    /// </summary>
    private PayScheduleDto? SelectedPaySchedule { get; set; } = null;

    private CheckPayday? SelectedPayday { get; set; } = null;

    private bool LoadingPaySchedules { get; set; } = false;
    private bool LoadingPaydays { get; set; } = false;
    private bool LoadingData { get; set; } = false;

    private string _periodStartHelper = "";
    private string _periodEndHelper = "";
    
    private string _paydayHelper = "";

    /// <summary>
    /// Converts between the request's DateOnly and the picker's DateTime; a null value stays null
    /// in both directions.
    /// </summary>
    private DateTime? Payday
    {
        get => PayrollRequest.Payday?.ToDateTimeZeroed();
        set => PayrollRequest.Payday = value?.ToDateOnly();
    }
    
    private List<CheckPayday> Paydays =>
        SelectedPaySchedule?.Paydays ?? [];
    
    /// <summary>
    /// Built fresh from the request on every read, so either end can be null while the user is
    /// still choosing.
    /// </summary>
    public DateRange PayPeriod =>
        new(PayrollRequest.PeriodStart?.ToDateTimeZeroed(), PayrollRequest.PeriodEnd?.ToDateTimeZeroed());

    protected override async Task OnParametersSetAsync()
    {
        await LoadData();

        // Only regular payrolls take their schedule and payday from the request; other types keep
        // whatever is currently selected.
        if (PayrollRequest.Type != CheckPayrollType.Regular)
            return;

        SelectedPaySchedule = PayrollRequest.PaySchedule;
        SelectedPayday = PayrollRequest.CheckPayday;
        StateHasChanged();
    }

    private async Task LoadData()
    {
        // This runs on every parameter update, so a non-null list from the parent stops the fetch
        // from repeating.
        if (PaySchedules is not null)
            return;

        LoadingData = true;

        await FetchPaySchedules();

        LoadingData = false;
    }

    private void ClearPaySchedule()
    {
        PayrollRequest.PaySchedule = null;

        SelectedPaySchedule = null;

        ClearPayday();
    }

    private void ClearPayday()
    {
        SelectedPayday = null;
    }

    private async Task RefreshPaySchedules()
    {
        LoadingPaySchedules = true;

        await FetchPaySchedules();

        LoadingPaySchedules = false;
    }

    private async Task RefreshPaydays()
    {
        if (SelectedPaySchedule is null)
            return;

        // The payday is cleared before the fetch so a payday from the previous schedule is not
        // kept; if the response fails, the schedule keeps its old Paydays list.
        SelectedPayday = null;

        LoadingPaydays = true;

        var response = await FetchPaydays(SelectedPaySchedule.PublicId);

        if (response.Succeeded)
            SelectedPaySchedule.Paydays = response.Data!;

        LoadingPaydays = false;
    }

    public void UpdatePayPeriod(DateRange range)
    {
        PayrollRequest.PeriodStart = range.Start?.ToDateOnly();
        PayrollRequest.PeriodEnd = range.End?.ToDateOnly();
    }

    public void PayrollTypeSelected()
    {
        // Switching to regular resets off-cycle options, schedule, frequency, period and payday so
        // they are chosen again.
        if (PayrollRequest.Type == CheckPayrollType.Regular)
        {
            SelectedPaySchedule = null;

            PayrollRequest.OffCycleOptions = null;
            PayrollRequest.PaySchedule = null;
            PayrollRequest.Frequency = null;
            PayrollRequest.PeriodStart = null;
            PayrollRequest.PeriodEnd = null;
            PayrollRequest.Payday = null;

            return;
        }

        // Off-cycle drops the schedule and frequency and starts from default options, keeping any
        // period and payday already set; other types change nothing.
        if (PayrollRequest.Type == CheckPayrollType.OffCycle)
        {
            PayrollRequest.PaySchedule = null;
            PayrollRequest.Frequency = null;
            PayrollRequest.OffCycleOptions = new PayrollOffCycleOptions();
        }
    }

    public async Task PayScheduleSelected()
    {
        if (SelectedPaySchedule is null)
        {
            PayrollRequest.PaySchedule = null;

            return;
        }

        PayrollRequest.PaySchedule = SelectedPaySchedule;
        // Frequency is reset whenever a schedule is chosen, then that schedule's paydays are
        // reloaded.
        PayrollRequest.Frequency = null;

        await RefreshPaydays();
    }

    public void PaydaySelected()
    {
        // Clearing the picker leaves the earlier CheckPayday on the request.
        if (SelectedPayday is null)
            return;

        PayrollRequest.CheckPayday = SelectedPayday;
    }

    private async Task<IEnumerable<PayScheduleDto>> SearchPaySchedules(string searchString)
    {
        // Schedules are searched in name order; a null list is passed through as null.
        var paySchedules = PaySchedules?.OrderBy(x => x.Name);

        return PayScheduleSearch.Search(paySchedules, searchString, true);
    }

    private async Task<IEnumerable<CheckPayday>> SearchPaydays(string searchString)
    {
        // Paydays are matched against text formatted as weekday, abbreviated month, two-digit day
        // and four-digit year.
        return PaydaySearch.Search(Paydays, searchString, "dddd, MMM dd, yyyy");
    }
}
