/*
 * Keeps the client's Fluxor stores in step with miscellaneous deduction changes made through the
 * deduction service. Each public method awaits the service and passes the result to the snackbar
 * handler with its success text and the showSuccess flag. Only when the call succeeded and
 * updateState is true does it update state: first the miscellaneous deduction list store, then the
 * employee store through a private helper. Each helper edits the selected employee when one is set
 * and otherwise the matching entry in the employee list, so at most one employee action is
 * dispatched per call.
 */
using PRIVETEC.Shared;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Deduction;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.MiscellaneousDeductionCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.MiscellaneousDeductionCase.Actions;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Deduction;

public class MiscellaneousDeductionCommands
{
    private readonly IState<EmployeeState> _employeeState;
    /// <summary>
    /// Deduction list store that Add, Update and Delete edit; it is filled from the constructor
    /// parameter named employeeDeductionState.
    /// </summary>
    private readonly IState<MiscellaneousDeductionState> _miscellaneousDeductionState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IEmployeeDeductionService _employeeDeductionService;

    public MiscellaneousDeductionCommands(IState<EmployeeState> employeeState,
        IState<MiscellaneousDeductionState> employeeDeductionState,
        IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler,
        IEmployeeDeductionService employeeDeductionService)
    {
        _employeeState = employeeState;
        _miscellaneousDeductionState = employeeDeductionState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _employeeDeductionService = employeeDeductionService;
    }

    /// <summary>
    /// Stores the server's returned deduction (result.Data), not the argument, so server-filled
    /// fields reach client state. Passing updateState false leaves both stores untouched for the
    /// caller to refresh.
    /// </summary>
    public async Task<HttpResult<CheckDeduction>> Add(CheckDeduction deduction, bool showSuccess = true, bool updateState = true)
    {
        var result = await _employeeDeductionService.Add(deduction);
        _snackbarErrorHandler.ShowResult(result, "Deduction Added", showSuccess);

        if (result.Succeeded && updateState)
        {
            // Appends in place to the list held by the store and then dispatches that same list; a
            // null list skips the append and null is dispatched.
            _miscellaneousDeductionState.Value.MiscellaneousDeductions?.Add(result.Data);
            _dispatcher.Dispatch(new UpdateMiscellaneousDeductionsAction(_miscellaneousDeductionState.Value.MiscellaneousDeductions));
            // Runs after the list dispatch, so the deduction store changes before the employee
            // store.
            AddToEmployeeState(result.Data);
        }

        return result;
    }

    /// <summary>
    /// Sends the edited deduction and, on success, swaps the server copy into both the deduction
    /// list and the employee store.
    /// </summary>
    public async Task<HttpResult<CheckDeduction>> Update(CheckDeduction deduction, bool showSuccess = true, bool updateState = true)
    {
        var result = await _employeeDeductionService.Update(deduction);
        _snackbarErrorHandler.ShowResult(result, "Deduction Updated", showSuccess);

        if (result.Succeeded && updateState)
        {
            var state = _miscellaneousDeductionState.Value.MiscellaneousDeductions;
            // The entry is matched on the argument's Id, and the list Replace returns is what gets
            // dispatched, not the original reference.
            state = state.Replace(x => x.Id == deduction.Id, result.Data);
            _dispatcher.Dispatch(new UpdateMiscellaneousDeductionsAction(state));
            UpdateEmployeeState(result.Data);
        }

        return result;
    }

    /// <summary>
    /// Only an id is sent, so the employee store is cleaned by searching for which employee holds
    /// that id rather than by an employee key.
    /// </summary>
    public async Task<HttpResult> Delete(string deductionId, bool showSuccess = true, bool updateState = true)
    {
        var result = await _employeeDeductionService.Delete(deductionId);
        _snackbarErrorHandler.ShowResult(result, "Deduction Updated", showSuccess);

        if (result.Succeeded && updateState)
        {
            var state = _miscellaneousDeductionState.Value.MiscellaneousDeductions;
            // Removes every entry with this id in place; a null list removes nothing and null is
            // dispatched.
            state?.RemoveAll(x => x.Id == deductionId);
            _dispatcher.Dispatch(new UpdateMiscellaneousDeductionsAction(state));
            RemoveFromEmployeeState(deductionId);
        }

        return result;
    }

    /// <summary>
    /// With an employee selected, the deduction is appended to that employee's list. Otherwise the
    /// employee entry whose CheckEmployeeId equals deduction.Employee receives it. If neither is
    /// present, nothing is dispatched.
    /// </summary>
    private void AddToEmployeeState(CheckDeduction deduction)
    {
        var selectedEmployee = _employeeState.Value.SelectedEmployee;
        var employees = _employeeState.Value.Employees;

        if (selectedEmployee != null)
        {
            selectedEmployee.MiscellaneousDeductions?.Add(deduction);
            // Re-dispatches the same selected employee object after its list was changed in place.
            _dispatcher.Dispatch(new SelectEmployeeAction(selectedEmployee));
        }
        else if (employees != null)
        {
            // The returned collection is what gets dispatched; a matched employee with a null
            // miscellaneous list gets nothing added.
            employees = employees.ReplaceProperty(x => x.CheckEmployeeId == deduction.Employee,
                x => x.MiscellaneousDeductions?.Add(deduction));

            _dispatcher.Dispatch(new UpdateEmployeesAction(employees));
        }
    }

    /// <summary>
    /// Uses the same routing as AddToEmployeeState: the selected employee first, otherwise the list
    /// entry found by deduction.Employee.
    /// </summary>
    private void UpdateEmployeeState(CheckDeduction deduction)
    {
        var selectedEmployee = _employeeState.Value.SelectedEmployee;
        var employees = _employeeState.Value.Employees;

        if (selectedEmployee != null)
        {
            // The result of Replace is assigned back to the property; if the list is null, it
            // stays null.
            selectedEmployee.MiscellaneousDeductions =
                selectedEmployee.MiscellaneousDeductions?.Replace(x => x.Id == deduction.Id, deduction);
            _dispatcher.Dispatch(new SelectEmployeeAction(selectedEmployee));
        }
        else if (employees != null)
        {
            employees = employees.ReplaceProperty(x => x.CheckEmployeeId == deduction.Employee,
                x => x.MiscellaneousDeductions = x.MiscellaneousDeductions?.Replace(b => b.Id == deduction.Id, deduction));

            _dispatcher.Dispatch(new UpdateEmployeesAction(employees));
        }
    }

    /// <summary>
    /// With no employee selected, every employee whose miscellaneous list contains the id is
    /// matched.
    /// </summary>
    private void RemoveFromEmployeeState(string deductionId)
    {
        var selectedEmployee = _employeeState.Value.SelectedEmployee;
        var employees = _employeeState.Value.Employees;

        if (selectedEmployee != null)
        {
            selectedEmployee.MiscellaneousDeductions?.RemoveAll(x => x.Id == deductionId);
            _dispatcher.Dispatch(new SelectEmployeeAction(selectedEmployee));
        }
        else if (employees != null)
        {
            // The null check comes before Any, so employees without a list are skipped instead of
            // throwing.
            employees = employees.ReplaceProperty(x => x.MiscellaneousDeductions is not null && x.MiscellaneousDeductions.Any(b => b.Id == deductionId),
                x => x.MiscellaneousDeductions?.RemoveAll(b => b.Id == deductionId));

            _dispatcher.Dispatch(new UpdateEmployeesAction(employees));
        }
    }
}
