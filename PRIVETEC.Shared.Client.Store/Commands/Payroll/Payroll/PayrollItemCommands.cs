/*
 * Updates the paper check number of one payroll item through IPayrollItemService. On success with
 * updateState, it writes the new number into the matching item of the selected CheckPayroll and
 * then dispatches UpdateCheckPayrollAction with that object. The snackbar handler reports the
 * outcome, and the service response is returned in all cases.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Payroll;
using PRIVETEC.Shared.Responses.Payroll;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;

public class PayrollItemCommands
{
    private readonly IState<PayrollState> _payrollState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IPayrollItemService _payrollItemService;

    public PayrollItemCommands(IState<PayrollState> payrollState, IDispatcher dispatcher, 
        ISnackbarErrorHandler snackbarErrorHandler, IPayrollItemService payrollItemService )
    {
        _payrollState = payrollState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _payrollItemService = payrollItemService;
    }
    public async Task<HttpResult<UpdatePayrollItemCheckNumberResponse>> UpdateCheckNumber(UpdatePayrollItemCheckNumberRequest request, 
        bool showSuccess = true, bool updateState = true)
    {
        var response = await _payrollItemService.UpdateCheckNumber(request);
        _snackbarErrorHandler.ShowResult(response, "Check Number Updated", showSuccess);
        if (response.Succeeded && updateState)
        {
            var checkPayroll = _payrollState.Value.SelectedCheckPayroll;
            // Without a selected CheckPayroll, or later without a matching item, the response is
            // returned early and nothing is dispatched.
            if (checkPayroll is null) return response;
            // The item is found where its Id equals the PayrollItemId in the response.
            var checkPayrollItem= checkPayroll == null ? null : checkPayroll.Items.FirstOrDefault(x => x.Id == response.Data.PayrollItemId);
            if (checkPayrollItem is null) return response;
            // The number written is the one in the response, not the request, so the store holds
            // what the service returned.
            checkPayrollItem.PaperCheckNumber = response.Data.CheckNumber;
            _dispatcher.Dispatch(new UpdateCheckPayrollAction(checkPayroll));
        }

        return response;
    }
}
