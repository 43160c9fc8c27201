/*
 * Wraps the employee item service so that each add, bulk update or remove call also shows its
 * result in a snackbar and, when requested, patches the selected payroll in the Fluxor
 * PayrollState and dispatches UpdatePayrollAction with it. Every method awaits the service before
 * reporting, and it touches state only when the call succeeded and updateState is true. Update
 * sends the employee items already held on the selected payroll along with the selected business's
 * PublicId, so changes must be made to that payroll in state first.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using Fluxor;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;

public class EmployeeItemCommands
{
    private readonly IState<BusinessState> _businessState;
    private readonly IState<PayrollState> _payrollState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IEmployeeItemService _employeeItemService;

    public EmployeeItemCommands(
        IState<BusinessState> businessState,
        IState<PayrollState> payrollState,
        IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler,
        IEmployeeItemService employeeItemService)
    {
        _businessState = businessState;
        _payrollState = payrollState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _employeeItemService = employeeItemService;
    }

    /// <summary>
    /// The response is returned as received in every path, so a caller with updateState false can
    /// apply Data itself.
    /// </summary>
    public async Task<HttpResult<PayrollEmployeeItemDto>> Add(
        AddEmployeeItemRequest request,
        bool showSuccess = true,
        bool updateState = true)
    {
        var response = await _employeeItemService.Add(request);
        _snackbarErrorHandler.ShowResult(response, "Employee Item added", showSuccess);

        if (response.Succeeded && updateState)
        {
            var payroll = _payrollState.Value.SelectedPayroll;
            // The item is added only when the selected payroll's PublicId equals the response's
            // PayrollPId. With no payroll selected, the null-conditional result is null and
            // unequal, so state is left alone.
            if (payroll?.PublicId != response.Data.PayrollPId)
            {
                return response;
            }
            payroll.AddEmployeeItem(response.Data);
            _dispatcher.Dispatch(new UpdatePayrollAction(payroll));
        }

        return response;
    }

    public async Task<HttpResult<List<PayrollEmployeeItemDto>>> Update(
        bool showSuccess = true,
        bool updateState = true)
    {
        var payroll = _payrollState.Value.SelectedPayroll;
        // With no payroll selected, a default HttpResult is returned without calling the service
        // or showing a snackbar.
        if (payroll is null)
        {
            return new HttpResult<List<PayrollEmployeeItemDto>>();
        }

        // A missing selected business yields a null PublicId, which goes into the request
        // unchanged.
        var businessPId = _businessState.Value.SelectedBusiness?.PublicId;
        var response = await _employeeItemService.Update(
            new UpdateEmployeeItemsRequest(payroll.EmployeeItems, businessPId));

        _snackbarErrorHandler.ShowResult(response, "Employee updated", showSuccess);

        if (response.Succeeded && updateState)
        {
            // The returned items are applied through UpdateEmployeeItems, so state follows the
            // server's answer rather than the list that was sent.
            payroll.UpdateEmployeeItems(response.Data);
            _dispatcher.Dispatch(new UpdatePayrollAction(payroll));
        }

        return response;
    }

    public async Task<HttpResult> Remove(Guid employeeItemPId, bool showSuccess = true, bool updateState = true)
    {
        var response = await _employeeItemService.Remove(employeeItemPId);
        _snackbarErrorHandler.ShowResult(response, "Employee deleted", showSuccess);

        if (response.Succeeded && updateState)
        {
            var payroll = _payrollState.Value.SelectedPayroll;
            // Removal uses only the item's PublicId on the currently selected payroll, and the
            // call is skipped when no payroll is selected.
            payroll?.RemoveEmployeeItem(employeeItemPId);
            _dispatcher.Dispatch(new UpdatePayrollAction(payroll));
        }

        return response;
    }
}
