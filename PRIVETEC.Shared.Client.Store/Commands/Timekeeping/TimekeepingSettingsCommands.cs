/*
 * Sends timekeeping settings adds and updates to the settings service and reports each outcome
 * through the snackbar handler. On success with updateState set, both methods dispatch the same
 * update action with the returned settings, so after a create or an edit the store holds the
 * server's copy. No store state is read, and the HttpResult goes back to the caller unchanged.
 */
using PRIVETEC.Shared.Client.Handlers;
using Fluxor;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.TimekeepingSettingsCase.Actions;

namespace PRIVETEC.Shared.Client.Store.Commands.Timekeeping
{
    public class TimekeepingSettingsCommands(
        IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler,
        ITimekeepingSettingsService timekeepingSettingsService)
    {
        private readonly IDispatcher _dispatcher = dispatcher;
        private readonly ISnackbarErrorHandler _snackbarErrorHandler = snackbarErrorHandler;
        private readonly ITimekeepingSettingsService _timekeepingSettingsService = timekeepingSettingsService;

        public async Task<HttpResult<TimekeepingSettingsDto>> Add(TimekeepingSettingsDto timekeepingSettings, bool showSuccess = true, bool updateState = true)
        {
            HttpResult<TimekeepingSettingsDto> result = await _timekeepingSettingsService.Add(timekeepingSettings);
            
            _snackbarErrorHandler.ShowResult(result, "Timekeeping Settings Added", showSuccess);

            if (result.Succeeded && updateState)
            {
                // The returned settings, not the argument, go to the store, so any values the
                // server filled in are what state ends up holding.
                _dispatcher.Dispatch(new UpdateTimekeepingSettingsAction(result.Data!));
            }
            
            return result;
        }
        
        public async Task<HttpResult<TimekeepingSettingsDto>> Update(TimekeepingSettingsDto timekeepingSettings, bool showSuccess = true, bool updateState = true)
        {
            HttpResult<TimekeepingSettingsDto> result = await _timekeepingSettingsService.Update(timekeepingSettings);
            
            _snackbarErrorHandler.ShowResult(result, "Timekeeping Settings Updated", showSuccess);

            if (result.Succeeded && updateState)
            {
                // Same action as Add, so the store does not distinguish a first save from an edit.
                _dispatcher.Dispatch(new UpdateTimekeepingSettingsAction(result.Data!));
            }
            
            return result;
        }
    }
}
