/*
 * Loads workplaces through the workplace service and mirrors them into the Fluxor store. GetAll
 * fetches the list for the selected business, and Get fetches one workplace by id. Each method
 * reports its result on the snackbar and dispatches only when the call succeeded and updateState
 * is true. The result is returned either way.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase.Actions;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.Workplace;

public class WorkplaceQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IDispatcher           _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IWorkplaceService _workplaceService;

    public WorkplaceQueries(IState<BusinessState> businessState, IDispatcher dispatcher,
        ISnackbarErrorHandler                              snackbarErrorHandler, IWorkplaceService workplaceService)
    {
        _businessState             = businessState;
        _dispatcher                = dispatcher;
        _snackbarErrorHandler      = snackbarErrorHandler;
        _workplaceService            = workplaceService;
    }
    
    /// <summary>
    /// The nullable id goes to the service unchanged.
    /// </summary>
    public async Task<HttpResult<WorkplaceDto>> Get(Guid? workplacePId, bool showSuccess = false, bool updateState = true)
    {
        // Api Request
        var result = await _workplaceService.Get(workplacePId);
         
        _snackbarErrorHandler.ShowResult(result, $"Workplace Fetched",  showSuccess);

        // Update State
        if (result.Succeeded && updateState) _dispatcher.Dispatch(new SelectWorkplaceAction(result.Data));
        return result;
    }
    
    public async Task<HttpResult<List<WorkplaceDto>>> GetAll(bool showSuccess = false, bool updateState = true)
    {
        // This is null when no business is selected, and that null is sent to the service as is.
        var businessPId = _businessState.Value.SelectedBusiness?.PublicId;
        
        // Api Request
        var result = await _workplaceService.GetAll(businessPId);
         
        _snackbarErrorHandler.ShowResult(result, $"Workplaces Fetched",  showSuccess);

        // Update State
        if (result.Succeeded && updateState) _dispatcher.Dispatch(new UpdateWorkplacesAction(result.Data));
        return result;
    }
}
