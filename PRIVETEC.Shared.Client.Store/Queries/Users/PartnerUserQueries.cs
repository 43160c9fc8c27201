/*
 * Loads partner users through IPartnerUserService and reports each outcome through the snackbar
 * handler. It dispatches update actions to the store only when the call succeeded and updateState
 * is true. Both methods return the service result to the caller.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.General.PartnerCase;
using PRIVETEC.Shared.Client.Store.Store.Users.PartnerUserCase.Actions;
using PRIVETEC.Shared.Client.Users;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Partner;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Users;

public class PartnerUserQueries(IState<PartnerState> partnerState
    , IDispatcher dispatcher
    , ISnackbarErrorHandler snackbarErrorHandler
    , IPartnerUserService partnerUserService)
{
    private readonly IState<PartnerState> _partnerState = partnerState;
    private readonly IDispatcher _dispatcher = dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler = snackbarErrorHandler;
    private readonly IPartnerUserService _partnerUserService = partnerUserService;

    public async Task<HttpResult<PartnerUserDto>> Get(string partnerUserId, bool showSuccess = false,
        bool updateState = true)
    {
        // Get looks up by the string user id alone and does not depend on the selected partner.
        var result = await _partnerUserService.Get(partnerUserId);

        _snackbarErrorHandler.ShowResult(result, "Partner User fetched", showSuccess);
        if (result.Succeeded & updateState)
        {
            _dispatcher.Dispatch(new UpdatePartnerUserAction(result.Data!));
        }

        return result;
    }

    public async Task<HttpResult<List<PartnerUserDto>>> GetAll(bool showSuccess = false,
        bool updateState = true)
    {
        // The list is scoped to the partner selected in PartnerState at call time. With no partner
        // selected, the service receives null.
        var partnerPId = _partnerState.Value.SelectedPartner?.PublicId;
        var result = await _partnerUserService.GetAll(partnerPId);

        _snackbarErrorHandler.ShowResult(result, "Partner Users fetched", showSuccess);

        if (result.Succeeded & updateState)
        {
            _dispatcher.Dispatch(new UpdatePartnerUsersAction(result.Data!));
        }

        return result;
    }
}
