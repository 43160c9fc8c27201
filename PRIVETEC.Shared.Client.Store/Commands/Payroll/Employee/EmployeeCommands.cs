/*
 * Wraps employee add and update calls to IEmployeeService so each result is reported through the
 * snackbar handler and, on success, reflected in the Fluxor EmployeeState. Each method awaits the
 * service and passes the response, a success message and the showSuccess flag to ShowResult. It
 * touches the store only when the call succeeded and updateState is true. The HttpResult from the
 * service is returned in every case, so callers can still act on it.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Exceptions;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Employee;

public class EmployeeCommands
{
    private readonly IState<EmployeeState> _employeeState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IEmployeeService _employeeService;

    public EmployeeCommands(IState<EmployeeState> employeeState, IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, IEmployeeService employeeService)
    {
        _employeeState = employeeState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _employeeService = employeeService;
    }


    public async Task<HttpResult<EmployeeDto>> Add(EmployeeDto employee, 
        bool showSuccess = true, bool updateState = true)
    {
        var response = await _employeeService.Add(employee);
        _snackbarErrorHandler.ShowResult(response, "Employee Added", showSuccess);
        if (response.Succeeded && updateState)
        {
            // The returned employee is appended to the list object already held by the current
            // state. When Employees is null nothing is added, and the dispatch below still runs
            // with that null.
            _employeeState.Value.Employees?.Add(response.Data);
            
            _dispatcher.Dispatch(new UpdateEmployeesAction(_employeeState.Value.Employees));
        }

        return response;

    }
    
    public async Task<HttpResult<EmployeeDto>> Update(EmployeeDto employee, 
        bool showSuccess = true, bool updateState = true)
    {
        var response = await _employeeService.Update(employee);
        _snackbarErrorHandler.ShowResult(response, "Employee Updated", showSuccess);
        if (response.Succeeded && updateState)
        {
            // Only the single returned DTO is dispatched; the state's list is not edited here as
            // it is in Add.
            _dispatcher.Dispatch(new UpdateEmployeeAction(response.Data));
        }
        return response;
    }
}
