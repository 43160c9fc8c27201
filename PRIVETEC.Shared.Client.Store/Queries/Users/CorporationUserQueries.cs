/*
 * Loads corporation users through ICorporationUserService. Each method awaits the service, reports
 * through the snackbar handler, and dispatches an update action only when the call succeeded and
 * updateState is true. The result is returned to the caller whether or not the store was updated.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.General.CorporationCase;
using PRIVETEC.Shared.Client.Store.Store.Users.CorporationUserCase.Actions;
using PRIVETEC.Shared.Client.Users;
using PRIVETEC.Shared.Corporation;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Users;

public class CorporationUserQueries(IState<CorporationState> corporationState
    , IDispatcher dispatcher
    , ISnackbarErrorHandler snackbarErrorHandler
    , ICorporationUserService corporationUserService)
{
    private readonly IState<CorporationState> _corporationState = corporationState;
    private readonly IDispatcher _dispatcher = dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler = snackbarErrorHandler;
    private readonly ICorporationUserService _corporationUserService = corporationUserService;

    public async Task<HttpResult<CorporationUserDto>> Get(string corporationUserId, bool showSuccess = false,
        bool updateState = true)
    {
        var result = await _corporationUserService.Get(corporationUserId);

        _snackbarErrorHandler.ShowResult(result, "Corporation User fetched", showSuccess);
        if (result.Succeeded & updateState)
        {
            // Get looks up by the string user id alone, so it does not depend on which corporation
            // is selected.
            _dispatcher.Dispatch(new UpdateCorporationUserAction(result.Data!));
        }

        return result;
    }

    public async Task<HttpResult<List<CorporationUserDto>>> GetAll(bool showSuccess = false,
        bool updateState = true)
    {
        // Unlike the business user list, the corporation scope cannot be passed in. It is read
        // from CorporationState at call time and is null when no corporation is selected.
        var corporationPId = _corporationState.Value.SelectedCorporation?.PublicId;
        var result = await _corporationUserService.GetAll(corporationPId);

        _snackbarErrorHandler.ShowResult(result, "Corporation Users fetched", showSuccess);

        if (result.Succeeded & updateState)
        {
            _dispatcher.Dispatch(new UpdateCorporationUsersAction(result.Data!));
        }

        return result;
    }
}
