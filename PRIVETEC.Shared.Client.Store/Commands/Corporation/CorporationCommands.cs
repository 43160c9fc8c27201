/*
 * Wraps the corporation service so callers make one call per write. Each method awaits the
 * service, then passes the outcome to the snackbar handler with a fixed message and the
 * showSuccess flag. Only when the call succeeded and updateState is true does it dispatch an
 * UpdateCorporationAction carrying the returned corporation into the Fluxor store. The HttpResult
 * is returned in every case, so callers can inspect failures themselves, and passing false for
 * either flag lets a caller skip the message or the state change.
 */
using PRIVETEC.Shared.Client.Corporation;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.General.CorporationCase;
using PRIVETEC.Shared.Client.Store.Store.General.CorporationCase.Actions;
using PRIVETEC.Shared.Corporation;
using PRIVETEC.Shared.Models;
using Fluxor;
using System;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.Client.Store.Commands.Corporation;

public class CorporationCommands
{
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly ICorporationService _corporationService;


    public CorporationCommands(IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, ICorporationService corporationService)
    {
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _corporationService = corporationService;
    }

    public async Task<HttpResult<CorporationDto>> Add(CorporationDto corporation, bool showSuccess = true,
        bool updateState = true)
    {
        var result = await _corporationService.Add(corporation);

        _snackbarErrorHandler.ShowResult(result, "Corporation Added", showSuccess);
        if (result.Succeeded && updateState)
        {
            // Dispatches result.Data rather than the argument, so the store holds what the service
            // returned instead of what was sent.
            _dispatcher.Dispatch(new UpdateCorporationAction(result.Data));
        }

        return result;
    }

    public async Task<HttpResult<CorporationDto>> Update(CorporationDto? request, bool showSuccess = true,
        bool updateState = true)
    {
        var result = await _corporationService.Update(request);

        _snackbarErrorHandler.ShowResult(result, "Corporation updated", showSuccess);
        if (result.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateCorporationAction(result.Data));
        }

        return result;
    }
}
