/*
 * Applies employee benefit writes to two slices of the store. After the employee benefit service
 * succeeds and updateState is set, each public method first updates the flat list in
 * EmployeeBenefitState and dispatches UpdateEmployeeBenefitsAction. It then calls a private helper
 * that mirrors the same change into EmployeeState. The helpers prefer the selected employee: if
 * one is set, only that employee is changed and re-dispatched with SelectEmployeeAction. Otherwise
 * the change goes through the Employees list and is sent with UpdateEmployeesAction. If neither is
 * set, EmployeeState is not touched.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Benefit;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeBenefitCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeBenefitCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Benefit;
public class EmployeeBenefitCommands
{
    #region SETUP

    private readonly IState<EmployeeState> _employeeState;
    private readonly IState<EmployeeBenefitState> _employeeBenefitState;

    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;

    private readonly IEmployeeBenefitService _employeeBenefitService;

    public EmployeeBenefitCommands(IState<EmployeeState> employeeState, IState<EmployeeBenefitState> employeeBenefitState,
        IDispatcher dispatcher, ISnackbarErrorHandler snackbarErrorHandler, IEmployeeBenefitService employeeBenefitService)
    {
        _employeeState = employeeState;
        _employeeBenefitState = employeeBenefitState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _employeeBenefitService = employeeBenefitService;
    }

    #endregion SETUP

    public async Task<HttpResult<CheckBenefit>> Add(CheckBenefit? benefit, bool showSuccess = true, bool updateState = true)
    {
        var result = await _employeeBenefitService.Create(benefit);

        _snackbarErrorHandler.ShowResult(result, "Benefit Added", showSuccess);
        if (result.Succeeded && updateState)
        {
            // If EmployeeBenefits is null, nothing is added here, but the employee state below is
            // still updated.
            _employeeBenefitState.Value.EmployeeBenefits?.Add(result.Data!);
            _dispatcher.Dispatch(new UpdateEmployeeBenefitsAction(_employeeBenefitState.Value.EmployeeBenefits));

            AddToEmployeeState(result.Data!);
        }
        return result;
    }

    public async Task<HttpResult<CheckBenefit>> Update(CheckBenefit? benefit, bool showSuccess = true, bool updateState = true)
    {
        var result = await _employeeBenefitService.Update(benefit);

        _snackbarErrorHandler.ShowResult(result, "Benefit Updated", showSuccess);
        if (result.Succeeded && updateState)
        {
            var items = _employeeBenefitState.Value.EmployeeBenefits;
            // Rows are matched by the id of the benefit that was sent, and the returned item takes
            // their place.
            items = items.Replace(x => x.Id == benefit.Id, result.Data);
            _dispatcher.Dispatch(new UpdateEmployeeBenefitsAction(items));

            UpdateEmployeeState(result.Data!);
        }
        return result;
    }

    public async Task<HttpResult> Delete(string? benefitId, bool showSuccess = true, bool updateState = true)
    {
        var result = await _employeeBenefitService.Delete(benefitId);

        _snackbarErrorHandler.ShowResult(result, "Benefit Deleted", showSuccess);
        // A null result fails this pattern, so neither store slice changes.
        if (result is { Succeeded: true } && updateState)
        {
            var items = _employeeBenefitState.Value.EmployeeBenefits;
            items?.RemoveAll(x => x.Id == benefitId);
            _dispatcher.Dispatch(new UpdateEmployeeBenefitsAction(items));

            RemoveFromEmployeeState(benefitId);
        }
        return result;
    }

    /// <summary>
    /// The selected employee wins. When one is set, the benefit is appended to its Benefits and the
    /// Employees list is left unchanged in this branch.
    /// </summary>
    private void AddToEmployeeState(CheckBenefit benefit)
    {
        var employee = _employeeState.Value.SelectedEmployee;
        var employees = _employeeState.Value.Employees;

        if (employee != null)
        {
            employee.Benefits?.Add(benefit);
            _dispatcher.Dispatch(new SelectEmployeeAction(employee));
        }
        else if (employees != null)
        {
            // The predicate matches employees whose CheckEmployeeId equals the benefit's Employee
            // field, and the action appends to their Benefits. A null Benefits list is skipped by
            // the null-conditional call.
            employees = employees.ReplaceProperty(x => x.CheckEmployeeId == benefit.Employee,
                x => x.Benefits?.Add(benefit));
            _dispatcher.Dispatch(new UpdateEmployeesAction(employees));
        }
    }

    private void UpdateEmployeeState(CheckBenefit benefit)
    {
        var employee = _employeeState.Value.SelectedEmployee;
        var employees = _employeeState.Value.Employees;

        if (employee != null)
        {
            // Replace's result is assigned back to Benefits, so a null Benefits list stays null.
            employee.Benefits = employee.Benefits?.Replace(x => x.Id == benefit.Id, benefit);
            _dispatcher.Dispatch(new SelectEmployeeAction(employee));
        }
        else if (employees != null)
        {
            employees = employees.ReplaceProperty(
                x => x.CheckEmployeeId == benefit.Employee,
                x => x.Benefits = x.Benefits?.Replace(b => b.Id == benefit.Id, benefit)
            );
            _dispatcher.Dispatch(new UpdateEmployeesAction(employees));
        }
    }

    private void RemoveFromEmployeeState(string? benefitId)
    {
        var employee = _employeeState.Value.SelectedEmployee;
        var employees = _employeeState.Value.Employees;

        if (employee != null)
        {
            // RemoveAll removes every entry with that id from the selected employee's Benefits.
            employee.Benefits?.RemoveAll(x => x.Id == benefitId);
            _dispatcher.Dispatch(new SelectEmployeeAction(employee));
        }
        else if (employees != null)
        {
            // Only the benefit id is known here, so the predicate picks employees whose Benefits
            // contain that id instead of matching on an employee id.
            employees = employees.ReplaceProperty(
                x => x.Benefits is not null && x.Benefits.Any(b => b.Id == benefitId),
                x => x.Benefits?.RemoveAll(b => b.Id == benefitId)
            );
            _dispatcher.Dispatch(new UpdateEmployeesAction(employees));
        }
    }
}
