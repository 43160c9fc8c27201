/*
 * Gives client code access to payroll data. Each method awaits one IPayrollService call, reports
 * the result through the snackbar handler, and acts only on success, either by dispatching a
 * Fluxor action to store the data or by opening a link. The result is always returned, so callers
 * can see a failure that was not stored. Get, GetCheckPayroll and Preview take a payroll id from
 * the caller. GetAll builds its filter from PayrollState and BusinessState. GetStatus and
 * PaperChecks never dispatch.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Check;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Requests.Payroll;
using Fluxor;
using Microsoft.JSInterop;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.Payroll;

public class PayrollQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IState<PayrollState> _payrollState;
    private readonly IDispatcher           _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly INavigationInterop    _navigationInterop;
    private readonly IPayrollService    _payrollService;

    public PayrollQueries(IState<BusinessState> businessState, IState<PayrollState> payrollState, IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, INavigationInterop navigationInterop, IPayrollService payrollService)
    {
        _businessState             = businessState;
        _payrollState = payrollState;
        _dispatcher                = dispatcher;
        _snackbarErrorHandler      = snackbarErrorHandler;
        _navigationInterop         = navigationInterop;
        _payrollService            = payrollService;
    }
    
    public async Task<HttpResult<PayrollDto>> Get(string checkPayrollId, bool showSuccess = false, bool updateState = true)
    {
        // Api Request
        var result = await _payrollService.Get(checkPayrollId);
         
        _snackbarErrorHandler.ShowResult(result, $"Payroll fetched",  showSuccess);

        // Update State
        if (result.Succeeded && updateState) _dispatcher.Dispatch(new UpdatePayrollAction(result.Data));
        return result;
    }
    
    /// <summary>
    /// The status is returned without being stored, and there is no updateState flag, so the caller
    /// has to keep the value itself.
    /// </summary>
    public async Task<HttpResult<CheckPayrollStatus>> GetStatus(string checkPayrollId, bool showSuccess = false)
    {
        // Api Request
        var result = await _payrollService.GetStatus(checkPayrollId);
         
        _snackbarErrorHandler.ShowResult(result, $"Payroll Status Fetched",  showSuccess);

        return result;
    }
    
    public async Task<HttpResult<FetchCheckPayrollResponse>> GetCheckPayroll(string checkPayrollId, bool showSuccess = false, bool updateState = true)
    {
        // Api Request
        var result = await _payrollService.GetCheckPayroll(checkPayrollId);

        _snackbarErrorHandler.ShowResult(result, $"Payroll fetched", showSuccess);

        // Update State
        if (result.Succeeded && updateState) _dispatcher.Dispatch(new UpdateCheckPayrollAction(result.Data.CheckPayroll));
        return result;
    }
    
    public async Task<HttpResult<List<CheckPayroll>>> GetAll(GetAllPayrollRequest request = null, bool showSuccess = false, bool updateState = true)
    {
        // fromState records whether the caller passed no request, before ??= fills it from state.
        // For example, GetAll() takes PayrollState's GetAllPayrollsRequest and sets its CompanyId
        // to the selected business's CheckCompanyId. A request passed with CompanyId "c1" keeps
        // "c1". A passed request with a null CompanyId gets the selected business's id, and with
        // no business selected it stays null.
        var fromState = request == null;
        request ??= _payrollState.Value.GetAllPayrollsRequest;
        // Fills CompanyId only if unset, so an explicit company in the request is kept; the state
        // request always takes the currently selected business.
        request.CompanyId = fromState
            ? _businessState.Value.SelectedBusiness?.CheckCompanyId
            : request.CompanyId ?? _businessState.Value.SelectedBusiness?.CheckCompanyId;
        
        // Api Request
        var result = await _payrollService.GetAllCheckPayrolls(request);
         
        _snackbarErrorHandler.ShowResult(result, $"Payrolls Fetched",  showSuccess);

        // Update State
        if (result.Succeeded && updateState) _dispatcher.Dispatch(new UpdateCheckPayrollsAction(result.Data));
        return result;
    }
    
    public async Task<HttpResult<FetchCheckPayrollResponse>> Preview(string checkPayrollId, bool showSuccess = false, bool updateState = true)
    {
        // Api Request
        var result = await _payrollService.Preview(checkPayrollId);

        _snackbarErrorHandler.ShowResult(result, $"Payroll preview fetched", showSuccess);

        // Update State
        if (result.Succeeded && updateState) _dispatcher.Dispatch(new UpdateCheckPayrollAction(result.Data.CheckPayroll));
        return result;
    }
    
    public async Task<HttpResult<CheckLink>> PaperChecks(string checkPayrollId, bool showSuccess = false, bool openInNewTab = false)
    {
        // Api Request
        var response = await _payrollService.PaperChecks(checkPayrollId);
        
        // Show Toast
        _snackbarErrorHandler.ShowResult(response, $"Paper Checks fetched",  showSuccess);
        
        // Open link in new tab
        if (response.Succeeded && openInNewTab)
        {
            // The link's Url is opened with the "_blank" target. With openInNewTab false, the link
            // is only returned and nothing happens in the browser.
            await _navigationInterop.NavigateTo(response.Data.Url, "_blank");
        }

        return response;
    }
}
