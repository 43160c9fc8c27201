/*
 * Adds and removes employee reimbursements through IEmployeeReimbursementService and mirrors the
 * changes into the selected payroll held in PayrollState. On success with updateState, each method
 * edits the employee items of SelectedPayroll in place. It then dispatches UpdatePayrollAction
 * carrying that same payroll object. Snackbar reporting and the returned HttpResult follow the
 * same pattern as the other command classes.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;

public class EmployeeReimbursementCommands
{
    private readonly IState<PayrollState> _payrollState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IEmployeeReimbursementService _employeeReimbursementService;

    public EmployeeReimbursementCommands(IState<PayrollState> payrollState, IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, IEmployeeReimbursementService employeeReimbursementService)
    {
        _payrollState = payrollState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _employeeReimbursementService = employeeReimbursementService;
    }
    
    public async Task<HttpResult<PayrollEmployeeReimbursementDto>> Add(AddEmployeeReimbursementRequest request, bool showSuccess = true, bool updateState = true)
    {
        var response = await _employeeReimbursementService.Add(request);
        _snackbarErrorHandler.ShowResult(response, "Employee Reimbursement Added", showSuccess);
        if (response.Succeeded && updateState)
        {
            // The new reimbursement belongs on the employee item whose PublicId equals the
            // EmployeeItemPId in the response. A missing selected payroll, item list or matching
            // item all give null here.
            var employeeItem = _payrollState.Value.SelectedPayroll?.EmployeeItems?.FirstOrDefault(x =>x.PublicId ==  response.Data.EmployeeItemPId);
            // When no item matches, the response is returned without dispatching, so the store is
            // left unchanged.
            if (employeeItem is null) return response;
            employeeItem.AddEmployeeReimbursement(response.Data);
            
            _dispatcher.Dispatch(new UpdatePayrollAction(_payrollState.Value.SelectedPayroll));
        }
        return response;
    }
    
    public async Task<HttpResult> Remove(Guid employeeReimbursementPId, bool showSuccess = true, bool updateState = true)
    {
        var response = await _employeeReimbursementService.Remove(employeeReimbursementPId);
        _snackbarErrorHandler.ShowResult(response, "Employee Reimbursement Deleted", showSuccess);
        if (response.Succeeded && updateState)
        {
            // Removal is asked of every employee item because only the reimbursement id is known
            // here, not which item owns it.
            _payrollState.Value.SelectedPayroll?.EmployeeItems?.ForEach(x =>x.RemoveEmployeeReimbursement(employeeReimbursementPId));
            _dispatcher.Dispatch(new UpdatePayrollAction(_payrollState.Value.SelectedPayroll));
        }
        return response;
    }
}
