/*
 * Wraps the pay schedule service so each call sends the request, hands the result and a success
 * message to the snackbar handler, and then, on success with updateState set, pushes the returned
 * schedule into the Fluxor store. Add appends to the schedule list already held in state and
 * dispatches that list. Update and UpdateActiveStatus dispatch the single returned schedule.
 * Callers get the HttpResult back either way, so they can inspect failures or chain further work.
 * Passing updateState false leaves the store untouched.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase;
using Fluxor;
using PRIVETEC.Shared.Client.Payroll.PaySchedule;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.PaySchedule;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase.Actions;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.PaySchedule
{
    public class PayScheduleCommands(
        IState<PayScheduleState> payScheduleState,
        IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler,
        IPayScheduleService payScheduleService)
    {
        /// <summary>
        /// Read through Value at call time, so Add works on whatever schedule list the store holds
        /// when the response arrives, not when this class was built.
        /// </summary>
        private readonly IState<PayScheduleState> _payScheduleState = payScheduleState;
        private readonly IDispatcher _dispatcher = dispatcher;
        private readonly ISnackbarErrorHandler _snackbarErrorHandler = snackbarErrorHandler;
        private readonly IPayScheduleService _payScheduleService = payScheduleService;

        public async Task<HttpResult<PayScheduleDto>> Add(AddPayScheduleRequest request, bool showSuccess = true, bool updateState = true)
        {
            HttpResult<PayScheduleDto> result = await _payScheduleService.Add(request);
            
            _snackbarErrorHandler.ShowResult(result, "Pay Schedule Added", showSuccess);

            if (result.Succeeded && updateState)
            {
                // The null-conditional skips the append when no list is loaded; otherwise the list
                // instance from the current state is changed in place before being dispatched
                // below.
                _payScheduleState.Value.PaySchedules?.Add(result.Data!);
                
                _dispatcher.Dispatch(new UpdatePaySchedulesAction(_payScheduleState.Value.PaySchedules!));
            }
            
            return result;
        }
        
        public async Task<HttpResult<PayScheduleDto>> Update(UpdatePayScheduleRequest request, bool showSuccess = true, bool updateState = true)
        {
            HttpResult<PayScheduleDto> result = await _payScheduleService.Update(request);
            
            _snackbarErrorHandler.ShowResult(result, "Pay Schedule Updated", showSuccess);

            if (result.Succeeded && updateState)
            {
                _dispatcher.Dispatch(new UpdatePayScheduleAction(result.Data!));
            }
            
            return result;
        }
        
        /// <summary>
        /// No status value is sent, only the schedule's public id; the schedule returned by the
        /// service is what gets dispatched.
        /// </summary>
        public async Task<HttpResult<PayScheduleDto>> UpdateActiveStatus(Guid paySchedulePId, bool showSuccess = true, bool updateState = true)
        {
            HttpResult<PayScheduleDto> result = await _payScheduleService.UpdateActiveStatus(paySchedulePId);

            _snackbarErrorHandler.ShowResult(result, "Pay Schedule updated", showSuccess);

            if (result.Succeeded && updateState)
            {
                _dispatcher.Dispatch(new UpdatePayScheduleAction(result.Data!));
            }
            
            return result;
        }
    }
}
