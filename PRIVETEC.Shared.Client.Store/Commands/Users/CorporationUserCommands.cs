/*
 * Mirrors the business-user commands for corporation users: each method awaits
 * ICorporationUserService, passes the result to the snackbar handler, and returns it unchanged.
 * When the call succeeded and updateState is true the store is updated. Add edits the
 * CorporationUsers list read from state and dispatches it, while Update and Delete dispatch
 * dedicated actions that carry only the changed user or its id.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.Users.CorporationUserCase;
using PRIVETEC.Shared.Client.Store.Store.Users.CorporationUserCase.Actions;
using PRIVETEC.Shared.Client.Users;
using PRIVETEC.Shared.Corporation;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Commands.Users;

public class CorporationUserCommands
{
    private readonly IState<CorporationUserState> _corporationUserState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly ICorporationUserService _corporationUserService;

    public CorporationUserCommands(IState<CorporationUserState> corporationUserState, 
        IDispatcher dispatcher, 
        ISnackbarErrorHandler snackbarErrorHandler,
        ICorporationUserService corporationUserService)
    {
        _corporationUserState = corporationUserState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _corporationUserService = corporationUserService;
    }

    /// <summary>
    /// If CorporationUsers is null the append is skipped and UpdateCorporationUsersAction is
    /// dispatched with null; otherwise the list read from state gains result.Data before being
    /// dispatched.
    /// </summary>
    public async Task<HttpResult<CorporationUserDto>> Add(CorporationUserDto user, bool showSuccess = true, bool updateState = true)
    {
        var result = await _corporationUserService.Add(user);

        _snackbarErrorHandler.ShowResult(result, "Corporation User added", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        _corporationUserState.Value.CorporationUsers?.Add(result.Data);
        _dispatcher.Dispatch(new UpdateCorporationUsersAction(_corporationUserState.Value.CorporationUsers));

        return result;
    }

    /// <summary>
    /// The user returned by the service, not the one passed in, is what reaches the store.
    /// </summary>
    public async Task<HttpResult<CorporationUserDto>> Update(CorporationUserDto user, bool showSuccess = true, bool updateState = true)
    {
        var result = await _corporationUserService.Update(user);

        _snackbarErrorHandler.ShowResult(result, "Corporation User updated", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        _dispatcher.Dispatch(new UpdateCorporationUserAction(result.Data));

        return result;
    }

    /// <summary>
    /// Only the userId is dispatched, so finding the user to remove is left to whatever handles
    /// DeleteCorporationUserAction; showSuccess defaults to false.
    /// </summary>
    public async Task<HttpResult> Delete(string userId, bool showSuccess = false, bool updateState = true)
    {
        var result = await _corporationUserService.Delete(userId);

        _snackbarErrorHandler.ShowResult(result, "Corporation User deleted", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        _dispatcher.Dispatch(new DeleteCorporationUserAction(userId));

        return result;
    }
}
