/*
 * Builds the filter panel for viewing an employee's timecards, which loads employees, pay
 * schedules and timekeeping settings into the Fluxor store and lets the user pick a pay schedule,
 * a payday and an employee. Picking a pay schedule dispatches the choice and fetches its paydays.
 * Picking a payday copies its period into local fields. Timecards are requested once an employee
 * and both period bounds are set, so the payday and employee handlers both try the load. A
 * separate action regenerates the business's timekeeping code and writes the new value onto the
 * selected business in state.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase;
using PRIVETEC.Shared.Search;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.TimekeepingSettingsCase;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.PaySchedule;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Client.Store.Queries.Timekeeping;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using PRIVETEC.Shared.RazorLib.Timekeeping.Drawers;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;
using PRIVETEC.Shared.Requests.Payroll.Employee;
using PRIVETEC.Shared.Payroll.PaySchedule;
using PRIVETEC.Shared.RazorLib.Shared.Components;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Forms;

public partial class EmployeeTimecardOptionsForm : FluxorComponent
{
    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;
    [Inject]
    public ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject]
    public ITimekeepingService TimekeepingService { get; set; } = null!;
    [Inject]
    public IState<BusinessState> BusinessState { get; set; } = null!;
    [Inject]
    public IState<EmployeeState> EmployeeState { get; set; } = null!;
    [Inject]
    public IState<PayScheduleState> PayScheduleState { get; set; } = null!;
    [Inject]
    public IState<EmployeeTimecardState> EmployeeTimecardState { get; set; } = null!;
    [Inject]
    public IState<TimekeepingSettingsState> TimekeepingSettingsState { get; set; } = null!;
    [Inject]
    public EmployeeQueries EmployeeQueries { get; set; } = null!;
    [Inject]
    public PayScheduleQueries PayScheduleQueries { get; set; } = null!;
    [Inject]
    public EmployeeTimecardQueries EmployeeTimecardQueries { get; set; } = null!;
    [Inject]
    public TimekeepingSettingsQueries TimekeepingSettingsQueries { get; set; } = null!;

    /// <summary>
    /// These read the store on every access, so they reflect dispatched changes without keeping
    /// local copies.
    /// </summary>
    private List<EmployeeDto>? Employees => EmployeeState.Value.Employees;
    private EmployeeDto? SelectedEmployee => EmployeeState.Value.SelectedEmployee;
    private List<PayScheduleDto>? PaySchedules => PayScheduleState.Value.PaySchedules;
    private PayScheduleDto? SelectedPaySchedule => PayScheduleState.Value.SelectedPaySchedule;
    private TimekeepingSettingsDto? TimekeepingSettings => TimekeepingSettingsState.Value.TimekeepingSettings;
    /// <summary>
    /// GetTimecards sets fields on this state-held request object in place rather than dispatching
    /// an action; the timecard GetAll call takes no request argument.
    /// </summary>
    private GetAllEmployeeTimecardsRequest GetAllEmployeeTimecardsRequest => EmployeeTimecardState.Value.GetAllEmployeeTimecardsRequest;

    private readonly string _timekeepingCodeText = "Used to login to the clock-in clock-out portal at clock.timeportal.example";

    /// <summary>
    /// The payday selection is local to this component, unlike the pay schedule and employee, which
    /// live in the store.
    /// </summary>
    private CheckPayday? SelectedPayday { get; set; }

    /// <summary>
    /// Copied from the chosen payday and cleared whenever the pay schedule or payday is cleared or
    /// replaced.
    /// </summary>
    private DateTime? PeriodStart { get; set; }
    private DateTime? PeriodEnd { get; set; }

    /// <summary>
    /// These flags drive loading indicators; each is set before its await and reset after it.
    /// </summary>
    private bool RegeneratingCode { get; set; }
    private bool LoadingPaySchedules { get; set; }
    private bool LoadingPaydays { get; set; }
    private bool LoadingEmployees { get; set; }
    private bool LoadingTimecards { get; set; }
    private bool LoadingTimekeepingSettings { get; set; }

    /// <summary>
    /// Nothing in this class assigns these, so they must be set before either open method runs.
    /// </summary>
    private AddTimekeepingSettingsDrawer _addTimekeepingSettingsDrawer = null!;
    private EditTimekeepingSettingsDrawer _editTimekeepingSettingsDrawer = null!;

    /// <summary>
    /// Each fetch runs only when its store slice is still null, so returning to the form reuses
    /// loaded data. The fetches run one after another in this order.
    /// </summary>
    protected async override Task OnInitializedAsync()
    {
        if (Employees == null) await GetEmployees();
        if (PaySchedules == null) await GetPaySchedules();
        if (TimekeepingSettings == null) await LoadTimekeepingSettings();

        await base.OnInitializedAsync();
    }

    private async Task LoadTimekeepingSettings()
    {
        LoadingTimekeepingSettings = true;
        await TimekeepingSettingsQueries.GetByBusiness(false, true);
        LoadingTimekeepingSettings = false;
    }

    private void OpenAddTimekeepingSettings()
    {
        _addTimekeepingSettingsDrawer.OpenDrawer();
    }

    private void OpenEditTimekeepingSettings()
    {
        // The null-forgiving operator assumes settings are already loaded; this path is meant for
        // when they exist.
        _editTimekeepingSettingsDrawer.OpenDrawer(TimekeepingSettings!);
    }

    /// <summary>
    /// Only active pay schedules are offered. A null list is passed straight to the search.
    /// </summary>
    private async Task<IEnumerable<PayScheduleDto>> SearchPaySchedules(string? searchString)
        => PayScheduleSearch.Search(PaySchedules?.Where(x => x.Active), searchString, true);

    private async Task GetPaySchedules()
    {
        LoadingPaySchedules = true;
        await PayScheduleQueries.GetAll(false, true);
        LoadingPaySchedules = false;
    }

    private async Task PayScheduleSelected(PayScheduleDto paySchedule)
    {
        Dispatcher.Dispatch(new SelectPayScheduleAction(paySchedule));

        // The store is read back after the dispatch, and the old period is dropped because paydays
        // belong to the newly chosen schedule.
        if (SelectedPaySchedule is not null)
        {
            PeriodStart = null;
            PeriodEnd = null;

            await GetPaydays();
        }
    }

    private void ClearPaySchedule()
    {
        Dispatcher.Dispatch(new SelectPayScheduleAction(null));
        ClearPayday();
    }

    /// <summary>
    /// Paydays come from the selected schedule and are matched against text in the weekday,
    /// abbreviated month, two-digit day, four-digit year format.
    /// </summary>
    private async Task<IEnumerable<CheckPayday>> SearchPaydays(string? searchString)
        => PaydaySearch.Search(SelectedPaySchedule?.Paydays, searchString, "dddd, MMM dd, yyyy");

    private async Task GetPaydays()
    {
        if (SelectedPaySchedule is null) return;
        LoadingPaydays = true;
        await PayScheduleQueries.Paydays(SelectedPaySchedule.PublicId,false,true);
        LoadingPaydays = false;
        // Re-renders so the loaded paydays and the cleared flag show.
        StateHasChanged();
    }

    private async Task PaydaySelected(CheckPayday payday)
    {
        SelectedPayday = payday;

        // The check guards against a picker passing null despite the declared type.
        if (payday is not null)
        {
            PeriodStart = payday.PeriodStart;
            PeriodEnd = payday.PeriodEnd;
            // This load does nothing until an employee is also selected.
            await GetTimecards();
        }
    }

    /// <summary>
    /// Only local fields are reset here; no action is dispatched.
    /// </summary>
    private void ClearPayday()
    {
        SelectedPayday = null;
        PeriodStart = null;
        PeriodEnd = null;
    }

    private async Task<IEnumerable<EmployeeDto>> SearchEmployees(string? searchString) => EmployeeSearch.Search(Employees, searchString);

    private async Task GetEmployees()
    {
        LoadingEmployees = true;
        await EmployeeQueries.GetAll(new GetAllEmployeesRequest(), false, true);
        LoadingEmployees = false;
        StateHasChanged();
    }

    private void ClearEmployee()
    {
        Dispatcher.Dispatch(new SelectEmployeeAction(null));
    }

    private async Task EmployeeSelected(EmployeeDto employee)
    {
        Dispatcher.Dispatch(new SelectEmployeeAction(employee));
        // If no payday has been chosen yet, GetTimecards returns early, so whichever of employee
        // or payday is picked second triggers the load.
        await GetTimecards();
    }

    private async Task GetTimecards()
    {
        if (SelectedEmployee is null || PeriodStart is null || PeriodEnd is null) return;
        GetAllEmployeeTimecardsRequest.EmployeePId = SelectedEmployee?.PublicId;
        // The DateTime to DateTimeOffset conversion uses the value's Kind. A UTC value gets a zero
        // offset, and other values get the machine's local offset.
        GetAllEmployeeTimecardsRequest.PeriodStart = PeriodStart is null ? null : (DateTimeOffset)PeriodStart;
        GetAllEmployeeTimecardsRequest.PeriodEnd = PeriodEnd is null ? null : (DateTimeOffset)PeriodEnd;
        LoadingTimecards = true;
        await EmployeeTimecardQueries.GetAll(false, true);
        LoadingTimecards = false;
    }

    /// <summary>
    /// Re-renders before the await so the busy state shows during the request.
    /// </summary>
    private async Task RegenerateCode()
    {
        RegeneratingCode = true;
        StateHasChanged();
        // The business id is null when no business is selected and is passed on as is.
        var businessId = BusinessState.Value.SelectedBusiness?.PublicId;
        HttpResult<string> result = await TimekeepingService.RegenerateCode(businessId);
        SnackbarErrorHandler.ShowResult(result, null, false);
        RegeneratingCode = false;
        StateHasChanged();

        // The selected business is read again after the await because it may have changed while
        // the request ran.
        if (!result.Succeeded || BusinessState.Value.SelectedBusiness is null)
            return;

        // The new code is written straight onto the business object held in state, not through a
        // dispatched action, so the explicit re-render below is what shows it.
        BusinessState.Value.SelectedBusiness.TimekeepingCode = result.Data;

        StateHasChanged();
    }
}
