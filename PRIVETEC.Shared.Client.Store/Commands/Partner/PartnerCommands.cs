/*
 * Handles partners the same way the corporation commands handle corporations. Add and Update each
 * await the partner service and report the result through the snackbar handler with a fixed
 * message. When the call succeeded and updateState is true, they dispatch an UpdatePartnerAction
 * with the returned partner. Neither method touches state on failure, and both hand the HttpResult
 * back to the caller.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Partner;
using PRIVETEC.Shared.Client.Store.Store.General.PartnerCase;
using PRIVETEC.Shared.Client.Store.Store.General.PartnerCase.Actions;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Partner;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Commands.Partner;

public class PartnerCommands
{
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IPartnerService _partnerService;


    public PartnerCommands(IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, IPartnerService partnerService)
    {
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _partnerService = partnerService;
    }

    public async Task<HttpResult<PartnerDto>> Add(PartnerDto partner, bool showSuccess = true,
        bool updateState = true)
    {
        var result = await _partnerService.Add(partner);

        _snackbarErrorHandler.ShowResult(result, "Partner Added", showSuccess);
        if (result.Succeeded && updateState)
        {
            // Add and Update dispatch the same action type, so the store receives a new partner
            // and an edited one in the same way.
            _dispatcher.Dispatch(new UpdatePartnerAction(result.Data));
        }

        return result;
    }

    public async Task<HttpResult<PartnerDto>> Update(PartnerDto? request, bool showSuccess = true,
        bool updateState = true)
    {
        var result = await _partnerService.Update(request);

        _snackbarErrorHandler.ShowResult(result, "Partner updated", showSuccess);
        if (result.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdatePartnerAction(result.Data));
        }

        return result;
    }
}
