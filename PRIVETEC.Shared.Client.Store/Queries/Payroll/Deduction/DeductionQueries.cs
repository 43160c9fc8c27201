/*
 * Loads employee deductions and sorts them into Fluxor state by CheckDeductionType. Get selects a
 * single deduction in the miscellaneous or child-support slice. GetAll dispatches both
 * business-wide lists. GetAllByEmployee attaches one employee's deductions either to the selected
 * employee or to the matching entry in the employee list. Each call hands its response to the
 * snackbar handler, dispatches only on success with updateState true, and returns the response.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Deduction;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ChildSupportDeductionCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.MiscellaneousDeductionCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.Deduction;

public class DeductionQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IState<EmployeeState> _employeeState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IEmployeeDeductionService _employeeDeductionService;

    public DeductionQueries(IState<BusinessState> businessState, IState<EmployeeState> employeeState,
        IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler,
        IEmployeeDeductionService employeeDeductionService)
    {
        _businessState = businessState;
        _employeeState = employeeState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _employeeDeductionService = employeeDeductionService;
    }

    public async Task<HttpResult<CheckDeduction>> Get(string deductionId,
        bool showSuccess = false, bool updateState = true)
    {
        var response = await _employeeDeductionService.Get(deductionId);
        _snackbarErrorHandler.ShowResult(response, "Deduction Fetched",
            showSuccess);

        if (response.Succeeded && updateState)
        {
            // These are two separate checks, so a deduction of any other type is reported but
            // dispatched nowhere.
            if (response.Data.Type == CheckDeductionType.Miscellaneous)
            {
                _dispatcher.Dispatch(new SelectMiscellaneousDeductionAction(response.Data));
            }

            if (response.Data.Type == CheckDeductionType.ChildSupport)
            {
                _dispatcher.Dispatch(new SelectChildSupportDeductionAction(response.Data));
            }
        }

        return response;
    }

    public async Task<HttpResult<List<CheckDeduction>>> GetAll(bool showSuccess = false, bool updateState = true)
    {
        var selectedBusinessPId = _businessState.Value.SelectedBusiness?.PublicId;
        var response = await _employeeDeductionService.GetAll(selectedBusinessPId);
        _snackbarErrorHandler.ShowResult(response, "Deductions Fetched",
            showSuccess);

        if (response.Succeeded && updateState)
        {
            // Both lists are filtered from the same response, and other types land in neither. For
            // example, Miscellaneous, ChildSupport, Miscellaneous yields lists of two and one.
            // Both actions are dispatched even when a list is empty.
            var miscellaneousDeductions = response.Data.Where(x => x.Type == CheckDeductionType.Miscellaneous).ToList();
            var childSupportDeductions = response.Data.Where(x => x.Type == CheckDeductionType.ChildSupport).ToList();
            _dispatcher.Dispatch(new UpdateMiscellaneousDeductionsAction(miscellaneousDeductions));
            _dispatcher.Dispatch(new UpdateChildSupportDeductionsAction(childSupportDeductions));
        }

        return response;
    }

    public async Task<HttpResult<List<CheckDeduction>>> GetAllByEmployee(Guid? employeePId, bool showSuccess = false,
        bool updateState = true)
    {
        var response = await _employeeDeductionService.GetAllByEmployee(employeePId);
        _snackbarErrorHandler.ShowResult(response, "Deductions Fetched",
            showSuccess);

        if (response.Succeeded && updateState)
        {
            // Both are read after the await, so they reflect the store as it is once the response
            // arrives.
            var employee = _employeeState.Value.SelectedEmployee;
            var employees = _employeeState.Value.Employees;
            var miscellaneousDeductions = response.Data.Where(x => x.Type == CheckDeductionType.Miscellaneous).ToList();
            var childSupportDeductions = response.Data.Where(x => x.Type == CheckDeductionType.ChildSupport).ToList();

            // When the selected employee's PublicId equals employeePId, the deductions go onto
            // that employee; otherwise the list is updated.
            if (employee is not null && employee.PublicId == employeePId)
            {
                // The selected employee is changed in place and reselected. The employee list is
                // not touched in this branch, even if it holds the same employee.
                employee.MiscellaneousDeductions = miscellaneousDeductions;
                employee.ChildSupportDeductions = childSupportDeductions;
                _dispatcher.Dispatch(new SelectEmployeeAction(employee));
            }
            else if (employees is not null)
            {
                // Reached only when the selected employee is missing or has another id. The
                // predicate matches on employeePId, the lambda sets both deduction lists, and the
                // value ReplaceProperty returns is dispatched as the employee list. If the list is
                // null as well, nothing is dispatched.
                employees = employees.ReplaceProperty(x => x.PublicId == employeePId, x =>
                {
                    x.MiscellaneousDeductions = miscellaneousDeductions;
                    x.ChildSupportDeductions = childSupportDeductions;
                });
                _dispatcher.Dispatch(new UpdateEmployeesAction(employees));
            }
        }

        return response;
    }
}
