/*
 * Fetches the logged-in user through ILoggedInUserService and reports the outcome through the
 * snackbar handler. On success with updateState true, it dispatches UpdateLoggedInUserAction with
 * the fetched user. It reads no store state, so nothing has to be selected before calling it.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase.Actions;
using PRIVETEC.Shared.Client.Users;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Users;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Users;

public class LoggedInUserQueries(IDispatcher dispatcher
    , ISnackbarErrorHandler snackbarErrorHandler
    , ILoggedInUserService loggedInUserService)
{
    private readonly IDispatcher _dispatcher = dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler = snackbarErrorHandler;
    private readonly ILoggedInUserService _loggedInUserService = loggedInUserService;

    public async Task<HttpResult<LoggedInUser>> Get(bool showSuccess = false, bool updateState = true)
    {
        var result = await _loggedInUserService.Get();
        
        _snackbarErrorHandler.ShowResult(result, "Logged-in User Fetched", showSuccess);
        if (result.Succeeded & updateState)
        {
            _dispatcher.Dispatch(new UpdateLoggedInUserAction(result.Data));
        }
        
        return result;
    }
}
