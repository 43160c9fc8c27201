/*
 * Runs payroll operations (add, copy, update, delete, reopen, approve) through IPayrollService and
 * keeps PayrollState in step. Each method awaits the service and passes the result with a message
 * to the snackbar handler. It changes the store only when the call succeeded and updateState is
 * true, and returns the service result either way. Add and Copy get back both a payroll and a
 * CheckPayroll, so they append the CheckPayroll to the state's list and dispatch two actions.
 * Update and Delete work on SelectedPayroll, while Reopen and Approve dispatch the single
 * CheckPayroll returned.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;

public class PayrollCommands
{
    private readonly IState<PayrollState> _payrollState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IPayrollService _payrollService;

    public PayrollCommands(IState<PayrollState> payrollState, IDispatcher dispatcher, 
        ISnackbarErrorHandler snackbarErrorHandler, IPayrollService payrollService)
    {
        _payrollState = payrollState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _payrollService = payrollService;
    }

    public async Task<HttpResult<AddPayrollResponse>> Add(AddPayrollRequest payroll, bool showSuccess = true, bool updateState = true)
    {
        var result = await _payrollService.Add(payroll);
        _snackbarErrorHandler.ShowResult(result, "Payroll added", showSuccess);
        if (result.Succeeded && updateState)
        {
            // The new CheckPayroll is appended to the list object already in state, and
            // UpdateCheckPayrollsAction below passes that same list on; a null list stays null and
            // nothing is added.
            _payrollState.Value.CheckPayrolls?.Add(result.Data.CheckPayroll);
            // UpdatePayrollAction carries the newly created payroll from the response, not
            // anything read from state.
            _dispatcher.Dispatch(new UpdatePayrollAction(result.Data.Payroll));
            _dispatcher.Dispatch(new UpdateCheckPayrollsAction(_payrollState.Value.CheckPayrolls));
        }
        return result;
    }

    public async Task<HttpResult<AddPayrollResponse>> Copy(string checkPayrollId, bool showSuccess = true, bool updateState = true)
    {
        var result = await _payrollService.Copy(checkPayrollId);
        _snackbarErrorHandler.ShowResult(result, "Payroll Copied", showSuccess);
        if (result.Succeeded && updateState)
        {
            // Copy returns the same response shape as Add, so the store is updated the same way
            // with the copied CheckPayroll and payroll.
            _payrollState.Value.CheckPayrolls?.Add(result.Data.CheckPayroll);
            _dispatcher.Dispatch(new UpdatePayrollAction(result.Data.Payroll));
            _dispatcher.Dispatch(new UpdateCheckPayrollsAction(_payrollState.Value.CheckPayrolls));
        }
        return result;
    }

    public async Task<HttpResult<UpdatePayrollResponse>> Update(UpdatePayrollRequest request, bool showSuccess = true, bool updateState = true)
    {
        var result = await _payrollService.Update(request);
        _snackbarErrorHandler.ShowResult(result, "Payroll updated", showSuccess);
        if (result.Succeeded && updateState)
        {
            var payroll = _payrollState.Value.SelectedPayroll;
            // The update response is merged into the currently selected payroll object, and that
            // same object is then dispatched.
            payroll.FromUpdateResponse(result.Data);
            _dispatcher.Dispatch(new UpdatePayrollAction(payroll));
        }

        return result;
    }
    public async Task<HttpResult> Delete(bool showSuccess = true, bool updateState = true)
    {
        // Delete takes no id parameter; it targets the payroll currently selected in state.
        var payrollId = _payrollState.Value.SelectedPayroll?.PublicId;
        if (payrollId is  null)
        {
            // With no selection the service is not called and no snackbar is shown; the caller
            // gets an HttpResult built from this message.
            return new HttpResult("Invalid PayrollId");
        }
        var response = await _payrollService.Delete(payrollId.Value);
        _snackbarErrorHandler.ShowResult(response, "Payroll deleted", showSuccess);
        if (response.Succeeded && updateState)
        {
            // The store removal is keyed by CheckPayrollId rather than the PublicId sent to the
            // service, and is read from state again after the await.
            var  checkPayrollId= _payrollState.Value.SelectedPayroll.CheckPayrollId;
            _dispatcher.Dispatch(new DeletePayrollAction(checkPayrollId));
        }

        return response;
    }
    
    
    public async Task<HttpResult<CheckPayroll>> Reopen(string checkPayrollId, bool showSuccess = true, bool updateState = true)
    {
        var result = await _payrollService.Reopen(checkPayrollId);
        _snackbarErrorHandler.ShowResult(result, "Payroll reopened", showSuccess);
        if (result.Succeeded && updateState)
        {
            // The CheckPayroll returned by the service is dispatched as it is, rather than being
            // edited in place in state.
            _dispatcher.Dispatch(new UpdateCheckPayrollAction(result.Data));
        }
        return result;
    }    
    
    public async Task<HttpResult<CheckPayroll>> Approve(string checkPayrollId, bool showSuccess = true, bool updateState = true)
    {
        var result = await _payrollService.Approve(checkPayrollId);
        _snackbarErrorHandler.ShowResult(result, "Payroll approved", showSuccess);
        if (result.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateCheckPayrollAction(result.Data));
        }
        return result;
    }
}
