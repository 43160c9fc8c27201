/*
 * Wraps the pay schedule service for the client store. Each method awaits one service call and
 * hands the result to the snackbar handler. When the call succeeded and updateState is true, it
 * dispatches a Fluxor action so reducers can store the data. The result is returned in every case,
 * so callers can check Succeeded themselves. GetAll reads the selected business from BusinessState
 * at call time, while Get and Paydays take the schedule id from the caller.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.PaySchedule;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.PaySchedule;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.PaySchedule;

public class PayScheduleQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IDispatcher           _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IPayScheduleService    _checkPayScheduleService;

    public PayScheduleQueries(IState<BusinessState> businessState, IDispatcher dispatcher,
        ISnackbarErrorHandler                              snackbarErrorHandler, IPayScheduleService checkPayScheduleService)
    {
        _businessState             = businessState;
        _dispatcher                = dispatcher;
        _snackbarErrorHandler      = snackbarErrorHandler;
        _checkPayScheduleService            = checkPayScheduleService;
    }
    public async Task<HttpResult<PayScheduleDto>> Get(Guid paySchedulePId, bool showSuccess = false, bool updateState = true)
    {
        // Api Request
        var result = await _checkPayScheduleService.Get(paySchedulePId);
         
        // The snackbar handler sees the result before any dispatch, on failure as well as on
        // success, and showSuccess is passed through with the message.
        _snackbarErrorHandler.ShowResult(result, $"Pay Schedule Fetched",  showSuccess);

        // Update State
        if (result.Succeeded && updateState) _dispatcher.Dispatch(new UpdatePayScheduleAction(result.Data));
        return result;
    }
    public async Task<HttpResult<List<PayScheduleDto>>> GetAll(bool showSuccess = false, bool updateState = true)
    {
        // Api Request
        var result = await _checkPayScheduleService.GetAll(_businessState.Value.SelectedBusiness?.PublicId);
         
        _snackbarErrorHandler.ShowResult(result, $"Pay Schedules Fetched",  showSuccess);

        // Update State
        if (result.Succeeded && updateState) _dispatcher.Dispatch(new UpdatePaySchedulesAction(result.Data));
        return result;
    }
    public async Task<HttpResult<List<CheckPayday>>> Paydays(Guid paySchedulePId, bool showSuccess = false, bool updateState = true)
    {
        // Api Request
        var result = await _checkPayScheduleService.Paydays(paySchedulePId);
         
        _snackbarErrorHandler.ShowResult(result, $"Paydays Fetched",  showSuccess);

        // Update State
        if (result.Succeeded && updateState) _dispatcher.Dispatch(new UpdatePaySchedulePaydaysAction(result.Data, paySchedulePId));
        return result;
    }
}
