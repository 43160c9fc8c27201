/*
 * Loads a preview of one payroll run, identified by CheckPayrollId, and publishes it to the Fluxor
 * payroll store. It then renders the run as detail, totals, employee and contractor sections under
 * a toolbar. OnParametersSetAsync fetches the preview and keeps the employee, contractor and
 * earning-code lists locally. It dispatches the run itself, which the Payroll property reads back
 * from PayrollState. The toolbar links back to editing, builds a CSV report from the cached lists,
 * and opens the approval drawer captured by reference during rendering. Disposing the component
 * clears the store's selection.
 */
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Reports;
using PRIVETEC.Shared.RazorLib.Payroll.Components.PayrollPreview;
using PRIVETEC.Shared.RazorLib.Payroll.Drawers;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll;

/// <summary>
/// Generic over the role enum so that ApprovePayrollRole can be passed unchanged to
/// ApprovePayrollDrawer.
/// </summary>
public class PreviewPayrollDisplay<TRole> : ComponentBase, IDisposable where TRole : Enum
{
    /// <summary>
    /// SVG inner markup that the toolbar hands to MudButton as icon strings.
    /// </summary>
    private const string BackIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><polygon points=\"17.59,18 19,16.59 14.42,12 19,7.41 17.59,6 11.59,12\"/><polygon points=\"11,18 12.41,16.59 7.83,12 12.41,7.41 11,6 5,12\"/></g></g>";
    private const string DownloadIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M5,20h14v-2H5V20z M19,9h-4V3H9v6H5l7,7L19,9z\"/></g>";

    [Inject]
    public IDispatcher Dispatcher { get; set; }
    [Inject]
    public IDownloaderInterop DownloaderInterop { get; set; }
    [Inject]
    public INavigationInterop NavigationInterop { get; set; }
    [Inject]
    public NavigationManager NavigationManager { get; set; }
    [Inject]
    public PayrollQueries PayrollQueries { get; set; }
    [Inject]
    public IState<BusinessState> BusinessState { get; set; }
    [Inject]
    public IState<PayrollState> PayrollState { get; set; }
    [Parameter]
    [EditorRequired]
    public string CheckPayrollId { get; set; }
    [Parameter]
    [EditorRequired]
    public TRole ApprovePayrollRole { get; set; }

    /// <summary>
    /// Read from the store rather than held locally, so it reflects whatever
    /// SelectCheckPayrollAction last set, including the null dispatched on a company mismatch or by
    /// Dispose.
    /// </summary>
    private CheckPayroll? Payroll => PayrollState.Value.SelectedCheckPayroll;
    private Guid? PayrollPId { get; set; }
    private List<PayrollEmployee>? Employees { get; set; }
    private List<PayrollContractor>? Contractors { get; set; }
    private List<EarningCodeDto>? EarningCodes { get; set; }

    /// <summary>
    /// Assigned by the reference capture in BuildRenderTree, so it is null until the first render
    /// completes. The button that uses it can only be clicked after that render.
    /// </summary>
    private ApprovePayrollDrawer<TRole> _approvePayrollDrawer;

    /// <summary>
    /// Drives LoadableComponent and also works as a re-entry guard while a Preview request is still
    /// awaited.
    /// </summary>
    private bool LoadingData { get; set; }

    /// <summary>
    /// Drives LoadingOverlay during downloads. It is kept separate from LoadingData so the page
    /// content stays rendered underneath.
    /// </summary>
    private bool LoadOverlay { get; set; }

    protected override async Task OnParametersSetAsync()
    {
        // Evaluates as (store holds this run) || LoadingData. For example, if the store holds Id
        // "abc" and CheckPayrollId is "abc", no fetch is made; none is made either while an
        // earlier call is still awaiting Preview.
        if (Payroll is not null && Payroll.Id == CheckPayrollId || LoadingData)
        {
            return;
        }

        LoadingData = true;

        var response = await PayrollQueries.Preview(CheckPayrollId);

        if (!response.Succeeded)
        {
            // Sends the user to the edit route for the same id, the route the toolbar's Edit
            // Payroll button also uses.
            NavigationManager.NavigateTo(PayrollRoutes.Payroll(CheckPayrollId).Url);
        }

        // The data is kept only when the run's company matches the selected business. On a
        // mismatch, or when Data is null while no business is selected, the selection is cleared
        // and the page shows ObjectNotFound.
        if (response.Data?.CheckPayroll?.Company == BusinessState.Value.SelectedBusiness?.CheckCompanyId)
        {
            // All lists come from the same response, so they stay consistent with the run
            // dispatched below that Payroll will read.
            PayrollPId = response.Data?.PayrollPId;
            Employees = response.Data?.Employees;
            Employees = response.Data?.Employees;
            Contractors = response.Data?.Contractors;
            EarningCodes = response.Data?.EarningCodes;
            // Dispatched after the lists are assigned, so the store's selection becomes non-null
            // only once the local data is already in place.
            Dispatcher.Dispatch(new SelectCheckPayrollAction(response.Data?.CheckPayroll));
        }
        else
        {
            Dispatcher.Dispatch(new SelectCheckPayrollAction(null));
        }

        LoadingData = false;

        await base.OnParametersSetAsync();
        return;
    }

    private void OpenApprovePayrollDrawer()
    {
        // Passes the run currently in the store. RenderContent only shows the toolbar holding this
        // button when that run is non-null.
        _approvePayrollDrawer.OpenDrawer(Payroll);
    }

    private async Task DownloadPaperChecks()
    {
        // The overlay is shown before the request and cleared afterwards whether or not it
        // succeeded. StateHasChanged then re-renders so the overlay disappears.
        LoadOverlay = true;

        var response = await PayrollQueries.PaperChecks(CheckPayrollId);

        if (response.Succeeded)
        {
            // On success the returned URL opens in a new browser tab. On failure nothing happens
            // beyond hiding the overlay.
            await NavigationInterop.NavigateTo(response.Data.Url, "_blank");
        }

        LoadOverlay = false;
        StateHasChanged();
    }

    private async Task DownloadPayrollReport()
    {
        // All four are set by a successful load in OnParametersSetAsync. If any is missing, the
        // click does nothing.
        if (Payroll is null || Employees is null || Contractors is null || EarningCodes is null)
        {
            return;
        }

        // Wrapped in a list because the report builder takes a collection of runs. The list holds
        // the same Payroll reference, so the details set below are written onto the items of the
        // run held in state.
        var checkPayrolls = new List<CheckPayroll> { Payroll };

        // Joins each payroll item to a preview employee by Check employee id. The first match
        // wins, and items without a match keep their existing EmployeeDetails.
        foreach (var payrollItem in checkPayrolls.SelectMany(x => x.Items))
        {
            var employee = Employees
                .FirstOrDefault(e => e.CheckEmployeeId == payrollItem.EmployeeId);

            if (employee is not null)
            {
                payrollItem.EmployeeDetails = new CheckPayrollItem.Employee(
                    employee.EmployeePId,
                    employee.Name,
                    employee.Email);
            }
        }

        // The same join for contractor payments, matched by Check contractor id and writing
        // ContractorDetails.
        foreach (var contractorPayment in checkPayrolls.SelectMany(x => x.ContractorPayments))
        {
            var employee = Contractors
                .FirstOrDefault(e => e.CheckContractorId == contractorPayment.ContractorId);

            if (employee is not null)
            {
                contractorPayment.ContractorDetails = new CheckContractorPayment.Contractor(
                    employee.ContractorPId,
                    employee.Name,
                    employee.Email);
            }
        }

        // Built before the overlay is raised, so the overlay covers only the file transfer.
        var csvString = PayrollDetailsReport.ToCsvString(checkPayrolls, EarningCodes);

        LoadOverlay = true;

        // Payday is formatted as year-month-day. A null Payday leaves the name ending right after
        // the dash and space. The CSV extension is passed separately to DownloadFile.
        var fileName = $"Payroll Preview - {Payroll.Payday?.ToString("yyyy-MM-dd")}";

        await DownloaderInterop.DownloadFile(csvString, fileName, FileExtensionName.CSV);

        LoadOverlay = false;
        StateHasChanged();
    }

    void IDisposable.Dispose()
    {
        // Clears the shared selection so later pages do not see this run. A remounted preview then
        // refetches instead of taking the early return.
        Dispatcher.Dispatch(new SelectCheckPayrollAction(null));
    }

    /// <summary>
    /// Sequence numbers are fixed literals per call site so Blazor's diff can match frames across
    /// renders. The drawer and overlay sit outside LoadableComponent, so they exist even while
    /// loading.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<LoadableComponent>(0);
        builder.AddComponentParameter(1, "LoadingData", LoadingData);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)RenderContent);
        builder.CloseComponent();

        builder.OpenComponent<ApprovePayrollDrawer<TRole>>(3);
        builder.AddComponentParameter(4, "ApprovePayrollRole", ApprovePayrollRole);
        builder.AddComponentReferenceCapture(5, value => _approvePayrollDrawer = (ApprovePayrollDrawer<TRole>)value);
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(6);
        builder.AddComponentParameter(7, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void RenderContent(RenderTreeBuilder builder)
    {
        // Null covers a mismatched load as well as a selection cleared elsewhere. ObjectNotFound
        // then replaces the whole page body.
        if (Payroll is null)
        {
            builder.OpenComponent<ObjectNotFound>(0);
            builder.AddComponentParameter(1, "ObjectName", "Payroll");
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<MudPaper>(2);
        builder.AddComponentParameter(3, "Class", "d-flex gap-5 mt-4 mb-12 pa-5");
        builder.AddComponentParameter(4, "Elevation", 5);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderToolbar);
        builder.CloseComponent();

        builder.OpenComponent<PayrollPreviewDetails>(6);
        builder.AddComponentParameter(7, "Payroll", Payroll);
        builder.CloseComponent();

        builder.OpenComponent<PayrollPreviewTotals>(8);
        builder.AddComponentParameter(9, "Payroll", Payroll);
        builder.CloseComponent();

        // Both payment sections are read-only here: check number edits and paper-check downloads
        // are turned off.
        builder.OpenComponent<PayrollPreviewEmployeePayments>(10);
        builder.AddComponentParameter(11, "Payroll", Payroll);
        builder.AddComponentParameter(12, "EarningCodes", EarningCodes);
        builder.AddComponentParameter(13, "Employees", Employees);
        builder.AddComponentParameter(14, "AllowCheckNumberUpdate", false);
        builder.AddComponentParameter(15, "AllowPaperCheckDownload", false);
        builder.CloseComponent();

        builder.OpenComponent<PayrollPreviewContractorPayments>(16);
        builder.AddComponentParameter(17, "Payroll", Payroll);
        builder.AddComponentParameter(18, "Contractors", Contractors);
        builder.AddComponentParameter(19, "AllowCheckNumberUpdate", false);
        builder.AddComponentParameter(20, "AllowPaperCheckDownload", false);
        builder.CloseComponent();
    }

    private void RenderToolbar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "StartIcon", BackIcon);
        builder.AddComponentParameter(2, "Color", Color.Info);
        builder.AddComponentParameter(3, "Size", Size.Large);
        // A plain link back to the edit route for the same id, with no callback involved.
        builder.AddComponentParameter(4, "Href", PayrollRoutes.Payroll(CheckPayrollId).Url);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Edit Payroll")));
        builder.CloseComponent();

        builder.OpenComponent<MudSpacer>(6);
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(7);
        builder.AddComponentParameter(8, "EndIcon", DownloadIcon);
        builder.AddComponentParameter(9, "Color", Color.Info);
        builder.AddComponentParameter(10, "Variant", Variant.Text);
        builder.AddComponentParameter(11, "Size", Size.Large);
        // The Func<Task> overload makes the callback await the whole download before Blazor's
        // automatic re-render.
        builder.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(DownloadPayrollReport)));
        builder.AddAttribute(13, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Download Preview")));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(14);
        builder.AddComponentParameter(15, "Color", Color.Primary);
        builder.AddComponentParameter(16, "Size", Size.Medium);
        builder.AddComponentParameter(17, "Variant", Variant.Filled);
        builder.AddComponentParameter(18, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(OpenApprovePayrollDrawer)));
        builder.AddAttribute(19, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Approve Payroll")));
        builder.CloseComponent();
    }
}
