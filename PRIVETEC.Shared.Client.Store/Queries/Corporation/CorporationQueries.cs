/*
 * Fetches a corporation by public id and, when the call succeeds and updateState is true,
 * dispatches it into CorporationState; the snackbar handler receives the result first either way.
 */
using PRIVETEC.Shared.Client.Corporation;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.General.CorporationCase;
using PRIVETEC.Shared.Client.Store.Store.General.CorporationCase.Actions;
using PRIVETEC.Shared.Corporation;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Corporation;

public class CorporationQueries
{
    private readonly IState<CorporationState> _corporationState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly ICorporationService _corporationService;

    public CorporationQueries(IState<CorporationState> corporationState, 
        IDispatcher dispatcher, 
        ISnackbarErrorHandler snackbarErrorHandler,
        ICorporationService corporationService)
    {
        _corporationState = corporationState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _corporationService = corporationService;
    }

    /// <summary>
    /// Without a corporationPId the selected corporation's PublicId is used, and with neither the
    /// service is called with null. For example, Get() after selecting corporation C reloads C.
    /// </summary>
    public async Task<HttpResult<CorporationDto>> Get(Guid? corporationPId = null, bool showSuccess = false, bool updateState = true)
    {
        var result = await _corporationService.Get(corporationPId ?? _corporationState.Value.SelectedCorporation?.PublicId);

        _snackbarErrorHandler.ShowResult(result, "Corporation Fetched", showSuccess);

        // A failed call, or updateState false, returns here and leaves CorporationState as it was.
        if (result.Succeeded is false || updateState is false)
            return result;

        _dispatcher.Dispatch(new UpdateCorporationAction(result.Data));

        return result;
    }
}
