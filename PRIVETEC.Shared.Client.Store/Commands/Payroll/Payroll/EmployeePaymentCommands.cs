/*
 * Adds or deletes an employee payment through the service, shows the result in a snackbar, and on
 * success mirrors the change into the employee items of the selected payroll before dispatching
 * UpdatePayrollAction with that payroll. Payments sit under employee items. Add therefore finds
 * the owning item by the EmployeeItemPId returned in the response. Delete has only the payment's
 * PublicId, so it asks every employee item to drop it.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using Fluxor;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;

public class EmployeePaymentCommands
{
    private readonly IState<PayrollState> _payrollState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IEmployeePaymentService _employeePaymentService;

    public EmployeePaymentCommands(
        IState<PayrollState> payrollState,
        IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler,
        IEmployeePaymentService employeePaymentService)
    {
        _payrollState = payrollState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _employeePaymentService = employeePaymentService;
    }

    public async Task<HttpResult<PayrollEmployeePaymentDto>> Add(
        AddEmployeePaymentRequest request,
        bool showSuccess = true,
        bool updateState = true)
    {
        var response = await _employeePaymentService.Add(request);
        _snackbarErrorHandler.ShowResult(response, "Employee Payment added", showSuccess);

        if (response.Succeeded && updateState)
        {
            // If no payroll is selected, it has no EmployeeItems, or no item has the returned
            // EmployeeItemPId, the payment is not merged and nothing is dispatched.
            var employeeItem = _payrollState.Value.SelectedPayroll?.EmployeeItems?.FirstOrDefault(x => x.PublicId == response.Data.EmployeeItemPId);
            if (employeeItem is null)
            {
                return response;
            }
            employeeItem.AddEmployeePayment(response.Data);
            _dispatcher.Dispatch(new UpdatePayrollAction(_payrollState.Value.SelectedPayroll));
        }

        return response;
    }

    public async Task<HttpResult> Delete(
        Guid employeePaymentPId,
        bool showSuccess = true,
        bool updateState = true)
    {
        var response = await _employeePaymentService.Remove(employeePaymentPId);
        _snackbarErrorHandler.ShowResult(response, "Employee Payment deleted", showSuccess);

        if (response.Succeeded && updateState)
        {
            // RemoveEmployeePayment is called on each employee item because the owning item is not
            // known here; items that lack the payment are simply passed over by that method.
            _payrollState.Value.SelectedPayroll?.EmployeeItems?.ForEach(x =>
            {
                x.RemoveEmployeePayment(employeePaymentPId);
            });
            _dispatcher.Dispatch(new UpdatePayrollAction(_payrollState.Value.SelectedPayroll));
        }

        return response;
    }
}
