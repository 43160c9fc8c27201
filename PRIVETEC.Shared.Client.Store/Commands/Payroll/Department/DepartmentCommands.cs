/*
 * Wraps the department service so the client's department store follows server changes. Each
 * method awaits the service, reports the result through the snackbar handler, and changes state
 * only on success with updateState true.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Department;
using PRIVETEC.Shared.Client.Store.Store.Payroll.DepartmentCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.DepartmentCase.Actions;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Department;

public class DepartmentCommands(IState<DepartmentState> departmentState,
    IDispatcher dispatcher,
    ISnackbarErrorHandler snackbarErrorHandler,
    IDepartmentService departmentService)
{
    private readonly IState<DepartmentState> _departmentState = departmentState;
    private readonly IDispatcher _dispatcher = dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler = snackbarErrorHandler;
    private readonly IDepartmentService _departmentService = departmentService;

    /// <summary>
    /// On success, the server's returned department is appended in place to the store's current
    /// list, and that same list is dispatched. If the list is null, the append is skipped and null
    /// is dispatched.
    /// </summary>
    public async Task<HttpResult<DepartmentDto>> Add(DepartmentDto department, bool showSuccess = true, bool updateState = true)
    {
        var result = await _departmentService.Add(department);
        _snackbarErrorHandler.ShowResult(result, "Department Added", showSuccess);

        if (result.Succeeded && updateState)
        {
            _departmentState.Value.Departments?.Add(result.Data);
            _dispatcher.Dispatch(new UpdateDepartmentsAction(_departmentState.Value.Departments));
        }

        return result;
    }

    /// <summary>
    /// Unlike Add, a successful update leaves the Departments list alone in this method. It
    /// dispatches SelectDepartmentAction with the server's returned copy instead.
    /// </summary>
    public async Task<HttpResult<DepartmentDto>> Update(DepartmentDto department, bool showSuccess = true, bool updateState = true)
    {
        var result = await _departmentService.Update(department);
        _snackbarErrorHandler.ShowResult(result, "Department Updated", showSuccess);

        if (result.Succeeded & updateState)
        {
            _dispatcher.Dispatch(new SelectDepartmentAction(result.Data));
        }

        return result;
    }
}
