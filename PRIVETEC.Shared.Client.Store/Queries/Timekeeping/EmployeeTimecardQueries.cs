/*
 * Fetches employee timecards through IEmployeeTimecardService and copies the results into the
 * Fluxor store. Each method awaits the service and reports the outcome through the snackbar
 * handler. It dispatches a store action only when the call succeeded and updateState is true, and
 * it returns the service result either way. GetAll builds its request from EmployeeTimecardState
 * and falls back to the business selected in BusinessState.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase.Actions;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Timekeeping;

public class EmployeeTimecardQueries(IState<BusinessState> businessState
    , IState<EmployeeTimecardState> employeeTimecardState
    , IDispatcher dispatcher
    , ISnackbarErrorHandler snackbarErrorHandler
    , IEmployeeTimecardService employeeTimecardService)
{
    private readonly IState<BusinessState> _businessState = businessState;
    private readonly IState<EmployeeTimecardState> _employeeTimecardState = employeeTimecardState;
    private readonly IDispatcher _dispatcher = dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler = snackbarErrorHandler;
    private readonly IEmployeeTimecardService _employeeTimecardService = employeeTimecardService;

    public async Task<HttpResult<EmployeeTimecardDto>> Get(Guid? employeeTimecardPId, bool showSuccess = false, bool updateState = true)
    {
        var result = await _employeeTimecardService.Get(employeeTimecardPId);

        _snackbarErrorHandler.ShowResult(result, "Employee Timecard Fetched", showSuccess);
        if (result.Succeeded & updateState)
        {
            // Selecting the fetched timecard replaces the store's current selection. Pass
            // updateState false to fetch a timecard without changing it.
            _dispatcher.Dispatch(new SelectEmployeeTimecardAction(result.Data));
        }

        return result;
    }

    public async Task<HttpResult<List<EmployeeTimecardDto>>> GetAll(bool showSuccess = false,
        bool updateState = true)
    {
        var request = _employeeTimecardState.Value.GetAllEmployeeTimecardsRequest;
        // The business is filled in only when BusinessPId is null, so an id already on the request
        // is kept. If no business is selected, both values are null and the service receives a
        // null business id.
        request.BusinessPId ??= _businessState.Value.SelectedBusiness?.PublicId;

        var result = await _employeeTimecardService.GetAll(request);

        _snackbarErrorHandler.ShowResult(result, "Employee Timecards Fetched", showSuccess);

        if (result.Succeeded & updateState)
        {
            _dispatcher.Dispatch(new UpdateEmployeeTimecardsAction(result.Data));
        }

        return result;
    }
}
