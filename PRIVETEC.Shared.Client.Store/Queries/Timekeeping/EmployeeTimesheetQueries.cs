/*
 * Fetches employee timesheets for the payroll selected in PayrollState. Both methods read the
 * selected payroll's PublicId at call time, so the service receives null when no payroll is
 * selected. adjustedPeriodStart is passed straight to the service. Get post-processes the single
 * model it fetches. GetAll pushes the list into the store when the call succeeds and updateState
 * is true.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimesheetCase.Actions;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Timekeeping;

public class EmployeeTimesheetQueries(IState<PayrollState> payrollState
    , IDispatcher dispatcher
    , ISnackbarErrorHandler snackbarErrorHandler
    , IEmployeeTimesheetService employeeTimesheetService)
{
    private readonly IState<PayrollState> _payrollState = payrollState;
    private readonly IDispatcher _dispatcher = dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler = snackbarErrorHandler;
    private readonly IEmployeeTimesheetService _employeeTimesheetService = employeeTimesheetService;

    public async Task<HttpResult<EmployeeTimesheetModel>> Get(Guid? employeePId, bool adjustedPeriodStart, bool showSuccess = false,
        bool updateState = true)
    {
        var payrollPId = _payrollState.Value.SelectedPayroll?.PublicId;
        var result = await _employeeTimesheetService.GetTimesheet(employeePId, payrollPId, adjustedPeriodStart);

        _snackbarErrorHandler.ShowResult(result, "Timesheets fetched", showSuccess);
        if (result.Succeeded)
        {
            // The model's earnings hours are calculated here, on the client, before the result is
            // returned. This method dispatches nothing to the store, so callers must use the
            // returned result directly.
            result.Data!.CalculateEarningsHours();
        }

        return result;
    }

    public async Task<HttpResult<List<EmployeeTimesheetModel>>> GetAll(bool adjustedPeriodStart, bool showSuccess = false,
        bool updateState = true)
    {
        var payrollPId = _payrollState.Value.SelectedPayroll?.PublicId;
        var result = await _employeeTimesheetService.GetAllTimesheets(payrollPId, adjustedPeriodStart);

        _snackbarErrorHandler.ShowResult(result, "Timesheets fetched", showSuccess);

        if (result.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateEmployeeTimesheetsAction(result.Data!));
        }

        return result;
    }
}
