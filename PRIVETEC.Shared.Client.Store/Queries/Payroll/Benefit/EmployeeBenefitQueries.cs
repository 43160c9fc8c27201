/*
 * Loads employee benefits through IEmployeeBenefitService and puts them into the Fluxor store in
 * one of three ways. Get selects one benefit, GetAll loads the benefits of the business currently
 * selected in BusinessState, and GetAllByEmployee attaches one employee's benefits to the matching
 * employee in EmployeeState. Each method reports its response through the snackbar handler,
 * changes state only on success with updateState true, and returns the response.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Benefit;
using PRIVETEC.Shared.Extensions;
using Fluxor;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeBenefitCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.Benefit;

public class EmployeeBenefitQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IState<EmployeeState> _employeeState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IEmployeeBenefitService _employeeBenefitService;

    public EmployeeBenefitQueries(IState<BusinessState> businessState, IState<EmployeeState> employeeState,
        IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, IEmployeeBenefitService employeeBenefitService)
    {
        _businessState = businessState;
        _employeeState = employeeState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _employeeBenefitService = employeeBenefitService;
    }

    public async Task<HttpResult<CheckBenefit>> Get(string benefitId, 
        bool showSuccess = false, bool updateState = true)
    {
        var response = await _employeeBenefitService.Get(benefitId);
        _snackbarErrorHandler.ShowResult(response, "Benefit Fetched", 
            showSuccess);

        if (response.Succeeded && updateState)
        {
            // A single fetched benefit is dispatched as the selected benefit rather than merged
            // into a list.
            _dispatcher.Dispatch(new SelectEmployeeBenefitAction(response.Data));
        }

        return response;
    }
    
    public async Task<HttpResult<List<CheckBenefit>>> GetAll(bool showSuccess = false, bool updateState = true)
    {
        // The business comes from state, not from a parameter. With no selected business the id is
        // null and is passed to the service unchanged.
        var btPId = _businessState.Value.SelectedBusiness?.PublicId;
        var response = await _employeeBenefitService.GetAll(btPId);
        _snackbarErrorHandler.ShowResult(response, "Benefits Fetched", 
            showSuccess);

        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateEmployeeBenefitsAction(response.Data));
        }

        return response;
    }

    public async Task<HttpResult<List<CheckBenefit>>> GetAllByEmployee(Guid? employeePId,
        bool showSuccess = false, bool updateState = true)
    {
        var response = await _employeeBenefitService.GetAllByEmployee(employeePId);
        _snackbarErrorHandler.ShowResult(response, "Benefits Fetched", showSuccess);

        if (response.Succeeded && updateState)
        {
            // Both values are read from state after the await, so they reflect the store at the
            // moment the response arrives, not when the call started.
            var existingEmployee = _employeeState.Value.SelectedEmployee;
            var existingEmployees = _employeeState.Value.Employees;
        
            // A matching selected employee takes priority; the employee list is only touched when
            // no selected employee matches employeePId.
            if (existingEmployee is not null && existingEmployee.PublicId == employeePId)
            {
                // Benefits is assigned on the instance taken from state, and that same instance is
                // then dispatched as the selected employee.
                existingEmployee.Benefits = response.Data;
                _dispatcher.Dispatch(new SelectEmployeeAction(existingEmployee));
            }
            else if (existingEmployees is not null)
            {
                // Example: with employee A selected and employeePId naming B, this branch runs and
                // the list entry whose PublicId is B gets the benefits. If there is neither a
                // matching selected employee nor a list, nothing is dispatched, but the response
                // is still returned.
                existingEmployees = existingEmployees.ReplaceProperty(x => 
                        x.PublicId == employeePId, x => x.Benefits = response.Data);

                _dispatcher.Dispatch(new UpdateEmployeesAction(existingEmployees));
            }
        }

        return response;
    }
}
