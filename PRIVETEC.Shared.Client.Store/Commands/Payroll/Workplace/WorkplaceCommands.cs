/*
 * Sends workplace adds and updates to the workplace service, shows each outcome via the snackbar
 * handler, and on success with updateState set refreshes the Fluxor store. Add appends the
 * returned workplace to the list held in the current state and dispatches that list. Update
 * dispatches the returned workplace as the selected one instead of touching the list. The
 * HttpResult is returned to the caller in all cases.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase;
using Fluxor;
using PRIVETEC.Shared.Client.Payroll.Workplace;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase.Actions;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Workplace
{
    public class WorkplaceCommands(
        IState<WorkplaceState> workplaceState,
        IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler,
        IWorkplaceService workplaceService)
    {
        private readonly IState<WorkplaceState> _workplaceState = workplaceState;
        private readonly IDispatcher _dispatcher = dispatcher;
        private readonly ISnackbarErrorHandler _snackbarErrorHandler = snackbarErrorHandler;
        private readonly IWorkplaceService _workplaceService = workplaceService;

        public async Task<HttpResult<WorkplaceDto>> Add(WorkplaceDto workplace, bool showSuccess = true, bool updateState = true)
        {
            HttpResult<WorkplaceDto> result = await _workplaceService.Add(workplace);
            
            _snackbarErrorHandler.ShowResult(result, "Workplace Added", showSuccess);

            if (result.Succeeded && updateState)
            {
                // Skipped when the list is null; otherwise the current state's list is changed in
                // place, then passed to the action.
                _workplaceState.Value.Workplaces?.Add(result.Data!);
                
                _dispatcher.Dispatch(new UpdateWorkplacesAction(_workplaceState.Value.Workplaces!));
            }
            
            return result;
        }
        
        public async Task<HttpResult<WorkplaceDto>> Update(WorkplaceDto workplace, bool showSuccess = true, bool updateState = true)
        {
            HttpResult<WorkplaceDto> result = await _workplaceService.Update(workplace);
            
            _snackbarErrorHandler.ShowResult(result, "Workplace Updated", showSuccess);

            if (result.Succeeded && updateState)
            {
                // Only the selection action is dispatched, so any copy of this workplace inside
                // the Workplaces list is not replaced here.
                _dispatcher.Dispatch(new SelectWorkplaceAction(result.Data!));
            }
            
            return result;
        }
    }
}
