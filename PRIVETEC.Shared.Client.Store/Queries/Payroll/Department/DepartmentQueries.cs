/*
 * Loads departments and mirrors them into the Fluxor store. Get fetches one department by its
 * public id and dispatches it as the selected department. GetAll fetches the departments of the
 * business selected in BusinessState and dispatches them as the department list. Both report
 * through the snackbar handler first, dispatch only when the call succeeded and updateState is
 * true, and return the response in every case.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Department;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.DepartmentCase.Actions;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using PRIVETEC.Shared.Models;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.Department;

public class DepartmentQueries
{
    private readonly IState<BusinessState> _businessState;
    private readonly IDispatcher _dispatcher;
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IDepartmentService _departmentService;

    public DepartmentQueries(IState<BusinessState> businessState, IDispatcher dispatcher,
        ISnackbarErrorHandler snackbarErrorHandler, IDepartmentService departmentService)
    {
        _businessState = businessState;
        _dispatcher = dispatcher;
        _snackbarErrorHandler = snackbarErrorHandler;
        _departmentService = departmentService;
    }

    public async Task<HttpResult<DepartmentDto>> Get(Guid? departmentPId,
        bool showSuccess = false, bool updateState = true)
    {
        // The id is passed through as given, null included. Unlike GetAll, nothing here depends on
        // the selected business.
        var response = await _departmentService.Get(departmentPId);
        _snackbarErrorHandler.ShowResult(response, "Department Fetched",
            showSuccess);

        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new SelectDepartmentAction(response.Data));
        }

        return response;
    }

    public async Task<HttpResult<List<DepartmentDto>>> GetAll(bool showSuccess = false, bool updateState = true)
    {
        // With no business selected this is null, and the service is called with null.
        var selectedBusinessPId = _businessState.Value.SelectedBusiness?.PublicId;
        var response = await _departmentService.GetAll(selectedBusinessPId);
        _snackbarErrorHandler.ShowResult(response, "Departments Fetched",
            showSuccess);

        if (response.Succeeded && updateState)
        {
            _dispatcher.Dispatch(new UpdateDepartmentsAction(response.Data));
        }

        return response;
    }
}
