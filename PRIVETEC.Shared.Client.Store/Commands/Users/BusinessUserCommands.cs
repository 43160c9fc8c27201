/*
 * Wraps the business-user service so that each Add, Update or Delete awaits the server, hands the
 * HttpResult to the snackbar handler, and then changes the Fluxor BusinessUserState through the
 * dispatcher, but only when the call succeeded and updateState is true. Each method returns the
 * service's own result whether or not the store was touched, so callers can inspect it either way.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.Users.BusinessUserCase;
using PRIVETEC.Shared.Client.Store.Store.Users.BusinessUserCase.Actions;
using PRIVETEC.Shared.Client.Users;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Account;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Commands.Users;

public class BusinessUserCommands
{
    private readonly IState<BusinessUserState> _businessUserState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IBusinessUserService _businessUserService;

    public BusinessUserCommands(IState<BusinessUserState> businessUserState, 
        IDispatcher dispatcher, 
        ISnackbarErrorHandler snackbarErrorHandler,
        IBusinessUserService businessUserService)
    {
        _businessUserState = businessUserState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _businessUserService = businessUserService;
    }

    /// <summary>
    /// Add appends result.Data to the BusinessUsers list read from state and dispatches that same
    /// list; if the list is null the append is skipped and UpdateBusinessUsersAction carries null.
    /// </summary>
    public async Task<HttpResult<BusinessUserModel>> Add(BusinessUserModel user, bool showSuccess = true, bool updateState = true)
    {
        var result = await _businessUserService.Add(user);

        _snackbarErrorHandler.ShowResult(result, "Business User added", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        _businessUserState.Value.BusinessUsers?.Add(result.Data);
        _dispatcher.Dispatch(new UpdateBusinessUsersAction(_businessUserState.Value.BusinessUsers));

        return result;
    }

    /// <summary>
    /// A successful update is stored only as the selected business user; the BusinessUsers list
    /// itself is not edited here.
    /// </summary>
    public async Task<HttpResult<BusinessUserModel>> Update(BusinessUserModel user, bool showSuccess = true, bool updateState = true)
    {
        var result = await _businessUserService.Update(user);

        _snackbarErrorHandler.ShowResult(result, "Business User updated", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        _dispatcher.Dispatch(new SelectBusinessUserAction(result.Data));

        return result;
    }

    /// <summary>
    /// Delete removes every entry whose Id equals userId, clears the selection, then dispatches the
    /// trimmed list; showSuccess defaults to false here, unlike Add and Update.
    /// </summary>
    public async Task<HttpResult> Delete(string userId, bool showSuccess = false, bool updateState = true)
    {
        var result = await _businessUserService.Delete(userId);

        _snackbarErrorHandler.ShowResult(result, "Business User deleted", showSuccess);

        if (result.Succeeded is false || updateState is false)
            return result;

        var businessUsers = _businessUserState.Value.BusinessUsers;
        businessUsers?.RemoveAll(x => x.Id == userId);

        _dispatcher.Dispatch(new SelectBusinessUserAction(null));
        _dispatcher.Dispatch(new UpdateBusinessUsersAction(businessUsers));

        return result;
    }
}
