/*
 * Fetches the timekeeping settings of the business selected in BusinessState and shows the result
 * on the snackbar. On success with updateState true, it dispatches the settings into the store.
 * The result is returned either way, so callers can react to a failure that left the store
 * unchanged.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.TimekeepingSettingsCase.Actions;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Timekeeping;

public class TimekeepingSettingsQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IDispatcher           _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly ITimekeepingSettingsService _timekeepingSettingsService;

    public TimekeepingSettingsQueries(IState<BusinessState> businessState, IDispatcher dispatcher,
        ISnackbarErrorHandler                               snackbarErrorHandler, ITimekeepingSettingsService timekeepingSettingsService)
    {
        _businessState            = businessState;
        _dispatcher               = dispatcher;
        _snackbarErrorHandler     = snackbarErrorHandler;
        _timekeepingSettingsService = timekeepingSettingsService;
    }
    
    public async Task<HttpResult<TimekeepingSettingsDto>> GetByBusiness(bool showSuccess = false, bool updateState = true)
    {
        // Api Request
        var result = await _timekeepingSettingsService.GetByBusiness(_businessState.Value.SelectedBusiness?.PublicId);
         
        _snackbarErrorHandler.ShowResult(result, $"Settings fetched",  showSuccess);

        // Update State
        if (result.Succeeded && updateState) _dispatcher.Dispatch(new UpdateTimekeepingSettingsAction(result.Data));
        return result;
    }
}
