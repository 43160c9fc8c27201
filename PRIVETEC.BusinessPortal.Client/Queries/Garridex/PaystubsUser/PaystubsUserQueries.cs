/*
 * A thin query wrapper that forwards a check id to the paystubs user service and routes the result
 * through the error handler for snackbar feedback.
 */
using System.Net.Http.Json;
using PRIVETEC.BusinessPortal.Client.Helpers.Base;
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.BusinessPortal.Shared.Contracts.Garridex.PaystubsUser;
using PRIVETEC.Shared.Helpers;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.BusinessPortal.Client.Queries.Garridex.PaystubsUser;

public class PaystubsUserQueries
{
    private readonly SessionManager _sessionManager;
    private readonly ErrorHandler _errorHandler;
    private readonly IPaystubsUserService _paystubsUserService;

    public PaystubsUserQueries(SessionManager sessionManager, ErrorHandler errorHandler, IPaystubsUserService paystubsUserService)
    {
        _sessionManager = sessionManager;
        _errorHandler = errorHandler;
        _paystubsUserService = paystubsUserService;
    }

    /// <summary>
    /// Returns the service result unchanged, after passing it, the message "User Status fetched"
    /// and showSuccess (false by default) to the error handler's snackbar display.
    /// </summary>
    public async Task<HttpResult<bool>> CheckForUser(string checkId, bool showSuccess = false)
    {
        var result = await _paystubsUserService.CheckForUser(checkId);
        _errorHandler.ShowResult_Snackbar(result, "User Status fetched", showSuccess);
        return result;
    }
}
