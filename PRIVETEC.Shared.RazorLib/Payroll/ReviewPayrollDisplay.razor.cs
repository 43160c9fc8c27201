/*
 * Shows one payroll for review: it loads the payroll by id, keeps it only when its company matches
 * the selected business, and stores it in the Fluxor PayrollState through
 * SelectCheckPayrollAction. The employees, contractors and earning codes from the same response
 * are kept on the component and are used later to build the CSV report. Other actions fetch a
 * paper-checks URL and open it in a new tab, or reopen the payroll and navigate to its payroll
 * page. Disposing the component clears the selected payroll from state.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Payroll;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Reports;
using Fluxor.Blazor.Web.Components;
using Fluxor;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Enums;

using PRIVETEC.Shared.Enums.Check;

namespace PRIVETEC.Shared.RazorLib.Payroll;



public partial class ReviewPayrollDisplay : FluxorComponent, IDisposable
{
	[Inject]
    public IDispatcher Dispatcher { get; set; }
    [Inject]
    public IDownloaderInterop DownloaderInterop { get; set; }
    [Inject]
    public INavigationInterop NavigationInterop { get; set; }
	[Inject]
	public NavigationManager NavigationManager { get; set; }
    [Inject]
    public PayrollCommands PayrollCommands { get; set; }
    [Inject]
    public PayrollQueries PayrollQueries { get; set; }
    [Inject]
    public IState<BusinessState> BusinessState { get; set; }
    [Inject]
    public IState<PayrollState> PayrollState { get; set; }

    // State	
    [Parameter, EditorRequired]
    public string CheckPayrollId { get; set; }
    /// <summary>
    /// Read from shared state on every access rather than cached, so a dispatched selection is seen
    /// immediately.
    /// </summary>
    private CheckPayroll Payroll => PayrollState.Value.SelectedCheckPayroll;
    private Guid? PayrollPId { get; set; }
    private List<PayrollEmployee> Employees { get; set; }
    private List<PayrollContractor> Contractors { get; set; }
    private List<EarningCodeDto> EarningCodes { get; set; }
    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }

    protected override async Task OnParametersSetAsync()
    {
        // Skips the fetch when state already holds this payroll; the lookup lists are then not
        // reloaded.
        if (Payroll is not null && Payroll.Id == CheckPayrollId)
            return;

        LoadingData = true;
        var response = await PayrollQueries.GetCheckPayroll(CheckPayrollId, false, true);

        // Only accepts the payroll if its company matches the selected business; otherwise the
        // selection is cleared, Payroll becomes null and the page shows the not-found view.
        if (response.Data?.CheckPayroll?.Company == BusinessState.Value.SelectedBusiness?.CheckCompanyId)
        {
            PayrollPId = response.Data?.PayrollPId;
            Employees = response.Data?.Employees;
            Employees = response.Data?.Employees;
            Contractors = response.Data?.Contractors;
            EarningCodes = response.Data?.EarningCodes;
            Dispatcher.Dispatch(new SelectCheckPayrollAction(response.Data?.CheckPayroll));
        }
        else
        {
            Dispatcher.Dispatch(new SelectCheckPayrollAction(null));
        }

        LoadingData = false;
        await base.OnParametersSetAsync();
    }

    private async Task DownloadPaperChecks()
    {
        LoadOverlay = true;

        var response = await PayrollQueries
            .PaperChecks(CheckPayrollId, false, false);

        if (response.Succeeded)
        {
            // A failed response leaves the page unchanged apart from clearing the overlay.
            await NavigationInterop.NavigateTo(
                    response.Data.Url,
                    navigationTarget: "_blank");
        }

        LoadOverlay = false;
        StateHasChanged();
    }

    private async Task DownloadPayrollReport()
    {
        // Every lookup list must be loaded before the report can be built; otherwise the method
        // quietly does nothing.
        if (Payroll is null || Employees is null || Contractors is null || EarningCodes is null)
            return;

        // Wrapped in a list because the CSV builder works on a collection of payrolls.
        List<CheckPayroll> payrolls = [Payroll];

        // Writes employee details onto the items of the payroll held in state; items with no
        // matching employee keep whatever details they already had.
        foreach (var payrollItem in payrolls.SelectMany(x => x.Items))
        {
            var employee = Employees.FirstOrDefault(e => e.CheckEmployeeId == payrollItem.EmployeeId);

            if (employee is not null)
            {
                payrollItem.EmployeeDetails = new(
                    employee.EmployeePId,
                    employee.Name,
                    employee.Email);
            }
        }

        // Contractor payments are matched the same way, by contractor id.
        foreach (var contractorPayment in payrolls.SelectMany(x => x.ContractorPayments))
        {
            var contractor = Contractors.FirstOrDefault(e => e.CheckContractorId == contractorPayment.ContractorId);

            if (contractor is not null)
            {
                contractorPayment.ContractorDetails = new(
                    contractor.ContractorPId,
                    contractor.Name,
                    contractor.Email);
            }
        }

        // Built only after the details are attached, so the CSV can include names and emails.
        var reportString = payrolls.ToCsvString(EarningCodes);
        LoadOverlay = true;
        // The file name ends with the payday in yyyy-MM-dd form, or with nothing after the dash
        // when Payday is null.
        await DownloaderInterop.DownloadFile(
            reportString,
            $"Payroll Preview - {Payroll.Payday?.ToString("yyyy-MM-dd")}",
            FileExtensionName.CSV);

        LoadOverlay = false;
        StateHasChanged();
    }

    private async Task Reopen()
    {
        LoadOverlay = true;
        // On success the browser moves to the payroll page for the same id; on failure the user
        // stays here.
        var response = await PayrollCommands.Reopen(CheckPayrollId, true, true);

        if (response.Succeeded)
            NavigationManager.NavigateTo(PayrollRoutes.Payroll(CheckPayrollId, false).Url);

        LoadOverlay = false;
        StateHasChanged();
    }

    /// <summary>
    /// Explicit interface implementation, so Dispose runs through IDisposable.
    /// </summary>
    void IDisposable.Dispose()
    {
        base.Dispose();
        // Clearing the selection means the next component for any payroll fetches fresh data
        // instead of hitting the early return in OnParametersSetAsync.
        Dispatcher.Dispatch(new SelectCheckPayrollAction(null));
    }
}
