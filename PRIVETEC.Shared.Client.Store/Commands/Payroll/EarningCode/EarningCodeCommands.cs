/*
 * Sends an add request through the earning code service and hands the result to the snackbar
 * handler. When the add succeeds and the caller allows it, it appends the returned code to the
 * list held in the store state and dispatches that list in an update action.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.EarningCode;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Exceptions;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Earning;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.EarningCode;

/// <summary>
/// Earning code commands keep the cached code list in step with successful adds.
/// </summary>
public class EarningCodeCommands
{
    private readonly IState<EarningCodeState> _earningCodeState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IEarningCodeService _earningCodeService;

    public EarningCodeCommands(IState<EarningCodeState> earningCodeState, IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, IEarningCodeService earningCodeService)
    {
        _earningCodeState = earningCodeState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _earningCodeService = earningCodeService;
    }


    /// <summary>
    /// Passing updateState false leaves the store untouched even on success; showSuccess is only
    /// forwarded to the snackbar handler.
    /// </summary>
    public async Task<HttpResult<EarningCodeDto>> Add(AddEarningCodeRequest request, 
        bool showSuccess = true, bool updateState = true)
    {
        var response = await _earningCodeService.Add(request);
        // Runs for every response, failed or not, before any state change.
        _snackbarErrorHandler.ShowResult(response, "Earning Code Added", showSuccess);
        if (response.Succeeded && updateState)
        {
            // Appends the server's returned code; if the list was never loaded it stays null and
            // null is dispatched.
            _earningCodeState.Value.EarningCodes?.Add(response.Data);
            
            // The action is given the list that was just appended to.
            _dispatcher.Dispatch(new UpdateEarningCodesAction(_earningCodeState.Value.EarningCodes));
        }

        // Failed responses are returned as well, so callers must check Succeeded.
        return response;

    }
}
