/*
 * Fetches one partner through IPartnerService, reports the response through the snackbar handler
 * and, on success, dispatches UpdatePartnerAction to refresh PartnerState.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Partner;
using Fluxor;
using PRIVETEC.Shared.Client.Store.Store.General.PartnerCase;
using PRIVETEC.Shared.Client.Store.Store.General.PartnerCase.Actions;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Partner;

namespace PRIVETEC.Shared.Client.Store.Queries.Partner;

public class PartnerQueries
{
    private readonly IState<PartnerState> _partnerState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IPartnerService _partnerService;

    public PartnerQueries(IState<PartnerState> partnerState, IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, IPartnerService partnerService)
    {
        _partnerState = partnerState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _partnerService = partnerService;
    }

    public async Task<HttpResult<PartnerDto>> Get(Guid? partnerPId = null, bool showSuccess = false, 
        bool updateState = true)
    {
        // Without an explicit id, the selected partner's PublicId is used. If no partner is
        // selected, the id stays null and is still passed to the service as is.
        partnerPId ??= _partnerState.Value.SelectedPartner?.PublicId;
        var response = await _partnerService.Get(partnerPId);
        _snackbarErrorHandler.ShowResult(response, "Partner Fetched", showSuccess);

        // The result is dispatched only on success with updateState true. Otherwise the store
        // keeps its current partner and the response is simply returned.
        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdatePartnerAction(response.Data));
        }

        return response;
    }
}
