/*
 * Runs a draft payroll page. On each parameter set it asks the API for the payroll's status and
 * sends any payroll that is not a draft to the review page. It then clears the stored payroll when
 * the payroll is missing or belongs to another business, and can load timesheets into the payroll.
 * Payroll is read from the Fluxor PayrollState store, so dispatching UpdatePayrollAction(null)
 * turns it to null. The employee layout flag comes from whether any employee has more than one
 * payment, and child components ask for refreshes through the EarningsUpdated and PayrollUpdated
 * callbacks.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Queries.Timekeeping;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimesheetCase;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;
using PRIVETEC.Shared.RazorLib.Payroll.Components;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.PayFrequency;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.RazorLib.Payroll.Headers;
using PRIVETEC.Shared.Payroll;
using PRIVETEC.Shared.RazorLib.Payroll.Drawers;
using PRIVETEC.Shared.RazorLib.Payroll.Tables;

namespace PRIVETEC.Shared.RazorLib.Payroll;

public partial class ManagePayrollDisplay : FluxorComponent, IDisposable
{
    [Inject] public IDispatcher Dispatcher { get; set; } = null!;
    [Inject] public NavigationManager NavigationManager { get; set; } = null!;
    [Inject] public PayrollQueries PayrollQueries { get; set; } = null!;
    [Inject] public EmployeeTimesheetQueries EmployeeTimesheetQueries { get; set; } = null!;
    [Inject] public IState<BusinessState> BusinessState { get; set; } = null!;
    [Inject] public IState<PayrollState> PayrollState { get; set; } = null!;
    [Inject] public IState<EmployeeTimesheetState> EmployeeTimesheetState { get; set; } = null!;

    [Parameter, EditorRequired]
    public string CheckPayrollId { get; set; } = string.Empty;
    [Parameter, EditorRequired]
    public bool LoadTimekeepingData { get; set; }

    // Select Lists / Collections
    public List<EmployeeTimesheetModel> EmployeeTimesheets => EmployeeTimesheetState.Value.EmployeeTimesheets;
    private PayrollDto? Payroll => PayrollState.Value.SelectedPayroll;

    private bool EmployeeAdvancedLayout { get; set; } = false;


    private bool LoadingData { get; set; } = false;
    private bool LoadOverlay { get; set; } = false;
    private bool TimesheetsLoaded { get; set; } = false;

    // LifeCycle Methods
    protected override async Task OnParametersSetAsync()
    {
        // A call that arrives while an earlier one is still awaiting the API returns at once, so
        // the checks never overlap. Parameters set during that wait are not checked again.
        if (LoadingData)
            return;

        LoadingData = true;

        // Reads the status from the API, so the redirect is decided from fresh data, not
        // from a cached store value. Any status other than Draft sends the user to the review
        // page.
        bool isPayPageCOmpleted = (await PayrollQueries.GetStatus(CheckPayrollId)).Data
            != CheckPayrollStatus.Draft;

        if (isPayPageCOmpleted)
            NavigationManager.NavigateTo(PayrollRoutes.PayrollReview(CheckPayrollId).Url);

        // If the payroll is not found or belongs to a business other than the
        // selected one, the stored payroll is cleared, so Payroll becomes null and the not-found
        // view shows.
        Guid? selectedBusId = (await PayrollQueries.Get(CheckPayrollId)).Data?.BusinessPId;
        // With no business selected the right side is null, so any payroll that was found is
        // cleared as well.
        if (selectedBusId is null || selectedBusId != BusinessState.Value.SelectedBusiness?.PublicId)
            Dispatcher.Dispatch(new UpdatePayrollAction(null));

        // TimesheetsLoaded turns true only after a successful fetch, so a failed fetch is tried
        // again on the next parameter set.
        if (Payroll is not null && LoadTimekeepingData && !TimesheetsLoaded)
            await LoadTimesheets();

        InitEmployeeLayout();

        LoadingData = false;
        await base.OnParametersSetAsync();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (Payroll is null)
            return;

        // This only switches the flag on. Once an employee has two or more payments, the advanced
        // layout stays on until InitEmployeeLayout works it out again.
        if (EmployeeAdvancedLayout == false)
            EmployeeAdvancedLayout = Payroll.EmployeeItems.Any(x => x.Payments.Count > 1);

        await base.OnAfterRenderAsync(firstRender);
    }

    private void InitEmployeeLayout()
    {
        if (Payroll is null)
            return;

        // This tolerates null lists. For example, payment counts of 1, 1 and 2 give true, and null
        // EmployeeItems gives false.
        EmployeeAdvancedLayout = Payroll!.EmployeeItems?.Any(x => x.Payments?.Count > 1) ?? false;
    }

    /// <summary>
    /// Returns true only while the advanced layout is on and some employee has more than one
    /// payment, which keeps the toggle from going back to the simple view.
    /// </summary>
    private bool IsEmployeeLayoutDisabled()
    {
        var employees = Payroll?.EmployeeItems;

        if (EmployeeAdvancedLayout
            && employees is not null
            && Payroll!.EmployeeItems.Any(x => x.Payments.Count > 1))
            return true;

        return false;
    }

    /// <summary>
    /// Checks the same condition as IsEmployeeLayoutDisabled; otherwise the tip names the view the
    /// toggle would switch to.
    /// </summary>
    private string GetEmployeeLayoutTip()
    {
        var employees = Payroll?.EmployeeItems;

        if (EmployeeAdvancedLayout
            && employees is not null
            && Payroll!.EmployeeItems.Any(x => x.Payments.Count > 1))
            return "Cannot use simple view when employees have more than 1 payment";

        else return !EmployeeAdvancedLayout
            ? "Switch To Advanced View" : "Switch To Simple View";
    }


    // Callback Methods
    private SummaryDataCards _summaryDataCards = null!;
    private EmployeeTabsHeader _employeeTabsHeader = null!;
    private ContractorTabsHeader _contractorTabsHeader = null!;
    /// <summary>
    /// Each access returns a new delegate that refreshes the summary cards and both tab headers.
    /// The null-conditional calls skip any reference that is not set yet.
    /// </summary>
    private Action EarningsUpdated => () =>
    {
        _summaryDataCards?.RefreshComponent();
        _employeeTabsHeader?.RefreshComponent();
        _contractorTabsHeader?.RefreshComponent();
    };



    // Modals
    private Action PayrollUpdated => () =>
    {
        // Works out the layout again from the updated payroll before re-rendering, so the toggle
        // state matches the new payment counts.
        InitEmployeeLayout();
        StateHasChanged();
    };

    private LoadTimesheetsDrawer _loadTimesheetsDrawer = null!;

    private async Task LoadTimesheets()
    {
        if (Payroll is null)
            return;

        // Open Load Timesheets if Payroll is Adjustable Frequency
        if (Payroll.Frequency.MayNeedTimesheetPeriodStartAdjustment())
        {
            // Nothing is fetched on this path and TimesheetsLoaded stays false. If the drawer
            // reference is not set yet, nothing opens.
            _loadTimesheetsDrawer?.OpenDrawer();
            return;
        }

        // The explicit StateHasChanged calls render the overlay before the await and hide it
        // afterwards, in the middle of the method.
        LoadOverlay = true;
        StateHasChanged();
        var response = await EmployeeTimesheetQueries.GetAll(true);

        if (response.Succeeded)
            TimesheetsLoaded = true;

        LoadOverlay = false;
        StateHasChanged();

        // Timesheets are applied only when the fetch succeeded.
        if (response.Succeeded && EmployeeTimesheets is not null)
            Payroll.LoadTimesheets(EmployeeTimesheets);
    }

    /// <summary>
    /// Implemented explicitly. After the base cleanup it clears the stored payroll, so the
    /// selection does not outlive this page.
    /// </summary>
    void IDisposable.Dispose()
    {
        base.Dispose();
        // remove current payroll from store
        Dispatcher.Dispatch(new UpdatePayrollAction(null));
    }
}
